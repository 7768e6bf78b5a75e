// The game server's part in the tutorial: it keeps the last step the client reports and the skip
// flag, which the next login (B2C_Login's account) hands back so the tutorial resumes or is over.
// Its server battle (TutorialWnd.CreateSingleBattle) is the single battle on the first Single
// stage, as the character in use, in mode Tutorial2.
using System.Collections;
using System.Linq;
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

    protected override IEnumerator OnC2B_CreateTutorialBattle(CommunicationBase e, C2B_CreateTutorialBattle protocol)
    {
        var player = PlayerOf(e);
        var stage = XmlData<uint, _STAGE_>.All.First(s => s.m_Mode == B2C_CreateBattle.Mode.Single);
        CreateBattle(stage, B2C_CreateBattle.Mode.Tutorial2, new[] { (player, player.GetAccountData.play_character) });
        yield break;
    }
}
