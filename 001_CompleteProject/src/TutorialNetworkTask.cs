/*
 * Stands in for network sending during the tutorial. Start saves the current
 * NetworkTask.g_ConnBypass, installs this object in its place and disables its own component, and
 * OnDestroy puts the saved bypass back. Both Send overloads ignore any address and pass
 * battle-acceleration and battle-cast messages to the tutorial window's handlers.
 */
using Jalbevo;

public class TutorialNetworkTask : NetworkTask
{
    public NetworkTask m_BackupBypass;

	protected void Start()
    {
        m_BackupBypass = NetworkTask.g_ConnBypass;
        NetworkTask.g_ConnBypass = this;
        this.enabled = false;
    }

    protected void OnDestroy()
    {
        // The previous bypass comes back only when this object is destroyed; disabling it is not
        // enough, since Start already disables it.
        NetworkTask.g_ConnBypass = m_BackupBypass;
    }

    public override Jalbevo.NetworkResult Send(Jalbevo.ProtocolData protocol)
    {
        switch ((Jalbevo.ProtocolID)protocol.Header)
        {
            case Jalbevo.ProtocolID.C2B_BattleAcceleration:
                GeneralWnd<TutorialWnd>.g_Self.OnC2B_BattleAcceleration(protocol as Jalbevo.C2B_BattleAcceleration);
                break;
            case Jalbevo.ProtocolID.C2B_BattleCast:
                GeneralWnd<TutorialWnd>.g_Self.OnC2B_BattleCast(protocol as Jalbevo.C2B_BattleCast);
                break;
        }

        // Success is returned even for messages no case handled, so callers never see a failure
        // from this path.
        return new Jalbevo.NetworkResult() { state = Jalbevo.NetworkResult.State.Success };
    }

    public override Jalbevo.NetworkResult Send(string ip, int port, Jalbevo.ProtocolData protocol)
    {
        switch ((Jalbevo.ProtocolID)protocol.Header)
        {
            case Jalbevo.ProtocolID.C2B_BattleAcceleration:
                GeneralWnd<TutorialWnd>.g_Self.OnC2B_BattleAcceleration(protocol as Jalbevo.C2B_BattleAcceleration);
                break;
            case Jalbevo.ProtocolID.C2B_BattleCast:
                GeneralWnd<TutorialWnd>.g_Self.OnC2B_BattleCast(protocol as Jalbevo.C2B_BattleCast);
                break;
        }

        return new Jalbevo.NetworkResult() { state = Jalbevo.NetworkResult.State.Success };
    }
}
