/*
 * Static hub for game flow: callers use the trigger methods, which update the shared static game
 * state and then raise the matching event to every subscriber. The state changes only when that
 * event has at least one subscriber, and only start, pause and game over change it. It also keeps
 * a static game mode and a static list of GameObjects exposed through ActiveObjectList.
 */
using System.Collections.Generic;
using UnityEngine;

public class BBEventManager : MonoBehaviour {

    private BBScoreHandler mScoreHandler;

    public static event GameEvent GameStart, GameOver, GamePause, GameResume, GameRestart;
    private static egGameState emGameState;

    static List<GameObject> ActiveObjects = new List<GameObject>();

    public static List<GameObject> ActiveObjectList {
        get { return ActiveObjects; }
    }

    private static egGameMode emGameMode;

    public static egGameMode GameMode {
        get { return emGameMode; }
        set {
            emGameMode = value;
        }
    }

    public static egGameState GameState
    {
        get { return emGameState; }
    }

    #region Event Handling
    public delegate void GameEvent();
    public static void GameStartTrigger() {
        if (GameStart != null) {
            emGameState = egGameState.GamePlay;
            GameStart();
        }
    }

    public static void PauseTrigger() {
        if (GamePause != null) {
            emGameState = egGameState.Pause;
            GamePause();
        }
    }

    public static void ResumeTrigger() {
        // The state is left as it was, so after a pause GameState still reads Pause until another
        // trigger sets it.
        if (GameResume != null) {
            GameResume();
        }
    }

    public static void GameOverTrigger() {
        if (GameOver != null) {
            emGameState = egGameState.GameOver;
            GameOver();
        }
    }

    public static void RestartTrigger() {
        if (GameRestart != null) {
            GameRestart();
        }
    }
    #endregion
}
