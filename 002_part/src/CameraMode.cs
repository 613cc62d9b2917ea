/*
 * Lists camera commands: none, switching the game and GUI cameras on or off, and changing the
 * follow mode.
 */
using UnityEngine;

public enum CameraMode {
    NONE,
    GAME_AND_GUI_CAMERA,
    ALL_OFF,
    ON_GAME_CAMERA,
    OFF_GAME_CAMERA,
    ON_GUI_CAMERA,
    OFF_GUI_CAMERA,
    CHANGE_FOLLOW_XYZ_CAMERA,
    CHANGE_FOLLOW_Z_CAMERA,
}
