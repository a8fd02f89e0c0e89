using Privador.UI.Controller;

/// <summary>
/// The game's state machine, on the GameManager's object. Holds the states of GameStates.cs and
/// starts in Idle.
/// </summary>
public class GameFSM : CFSM
{
    void Awake()
    {
        AddState(new CGameStateIdle());
        AddState(new CGameStateLoadGame());
        AddState(new CGameStateIntro());
        AddState(new CGameStatePlay());
        AddState(new CGameStatePause());
        AddState(new CGameStatePlayerDied());
        AddState(new CGameStateLevelFinished());
        TransitionTo(EAirliftStates.Idle);
    }
}
