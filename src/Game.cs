/*
 * Each property runs FindObjectOfType on every read and caches nothing, so it yields null when no
 * such controller is present.
 */
using UnityEngine;

/// <summary>
/// The game scene's controllers, each the one instance in the scene.
/// </summary>
public static class Game
{
    public static GameController GameController { get { return Object.FindObjectOfType<GameController>(); } }
    public static QuestController QuestController { get { return Object.FindObjectOfType<QuestController>(); } }
    public static BadgesController BadgesController { get { return Object.FindObjectOfType<BadgesController>(); } }
    public static RoundStatsController RoundStatsController { get { return Object.FindObjectOfType<RoundStatsController>(); } }
    public static MessageWindow MessageWindow { get { return Object.FindObjectOfType<MessageWindow>(); } }
    public static AudioController AudioController { get { return Object.FindObjectOfType<AudioController>(); } }
}
