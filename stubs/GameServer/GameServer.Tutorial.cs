// The game server's part in the tutorial: it keeps the last step the client reports and the skip
// flag, which the next login (B2C_Login's account) hands back so the tutorial resumes or is over.
using System.Collections;
using Jalbevo;

public partial class GameServer
{
    protected override IEnumerator OnC2B_Tutorial(CommunicationBase e, C2B_Tutorial protocol)
    {
        PlayerOf(e).GetAccountData.tutorial = protocol.tutorial;
        yield break;
    }

    protected override IEnumerator OnC2B_SkipTutorial(CommunicationBase e, C2B_SkipTutorial protocol)
    {
        PlayerOf(e).GetAccountData.skip_tutorial = true;
        yield break;
    }
}
