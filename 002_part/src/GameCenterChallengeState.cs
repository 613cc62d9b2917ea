/*
 * Lists the states a Game Center challenge can be in: invalid, pending, completed or declined.
 */
using UnityEngine;

public enum GameCenterChallengeState {
    Invalid,
    Pending,
    Completed,
    Declined,
}
