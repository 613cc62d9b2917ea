// Imported by FadeEffect.cs; nothing in it is used by name.
namespace DatabaseNS {}
