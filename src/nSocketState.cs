/// <summary>
/// Socket state while the account is still being certified, during which LoadingUI does not load
/// the scene; the states of a socket that got past it are ESocketState_bw (1-4).
/// </summary>
public enum nSocketState
{
    er_Certification = 0
}
