// Imported by the PlayMaker database actions; nothing in it is used by name.
namespace R218Data {}
