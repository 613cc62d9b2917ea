/*
 * Lists when an NPC starts acting: always, when the player approaches, or at random.
 */
using UnityEngine;

public enum NPCSTART {
    ALWAYS,
    PLAYER_APPROACH,
    RANDOM,
}
