/*
 * Routes incoming network messages, identified by a numeric protocol ID, to per-message handler
 * coroutines on a Unity component. OnProtocolReceived switches on the ID, constructs the matching
 * message object with the supplied BinaryUnpacker, and starts the corresponding virtual On...
 * coroutine through StartCoroutine, passing along the CommunicationBase it was given. Every
 * handler in this class is an empty coroutine, so the base class only recognizes and routes
 * messages; any real behavior comes from subclasses that override the handlers they need. An
 * unknown ID is reported to the caller by a false return, and OnDisconnect sits outside the
 * switch, so callers must invoke it themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Jalbevo
{
    /// <summary>
    /// Being a MonoBehaviour is what lets OnProtocolReceived call StartCoroutine, so an instance
    /// must be attached to a GameObject. Unity refuses to start a coroutine on an inactive
    /// GameObject, and running coroutines stop when the object is deactivated or the component
    /// destroyed. The component declares no fields, so any state a handler needs has to live in a
    /// subclass.
    /// </summary>
    public class ProtocolHandler : MonoBehaviour
    {
        /// <summary>
        /// Public, unlike every message handler, and no case in OnProtocolReceived starts it, so
        /// whatever code learns of a dropped connection has to call or start it directly. The base
        /// version is an empty coroutine. An override receives the connection as comm, the same
        /// kind of object that message handlers get as e.
        /// </summary>
        public virtual IEnumerator OnDisconnect(CommunicationBase comm)
        {
            // Ending with yield break keeps the method an iterator that produces no steps, so the
            // first MoveNext on the returned enumerator already reports completion.
            yield break;
        }

        /// <summary>
        /// Started for ID 12081173. Like every handler below, it receives the connection the
        /// message arrived on and the message object already constructed. OnProtocolReceived never
        /// waits for the coroutine to end, so an override may yield and spread its work across
        /// frames.
        /// </summary>
        protected virtual IEnumerator OnPing(CommunicationBase e, Ping protocol)
        {
            // Because nothing is yielded, Unity finishes this coroutine inside the same
            // StartCoroutine call that began it.
            yield break;
        }

        /// <summary>
        /// Started for ID 9796969. The base ignores both arguments, so the message constructed for
        /// it is simply discarded.
        /// </summary>
        protected virtual IEnumerator OnB2M_Login(CommunicationBase e, B2M_Login protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 14762231.
        /// </summary>
        protected virtual IEnumerator OnM2B_Login(CommunicationBase e, M2B_Login protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 13079568. Overrides see messages in the order OnProtocolReceived is
        /// called, at least up to their first yield.
        /// </summary>
        protected virtual IEnumerator OnC2M_Login(CommunicationBase e, C2M_Login protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 4768600.
        /// </summary>
        protected virtual IEnumerator OnM2B_DisconnectClient(CommunicationBase e, M2B_DisconnectClient protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 13289398.
        /// </summary>
        protected virtual IEnumerator OnM2B_ClientLogin(CommunicationBase e, M2B_ClientLogin protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 16100519.
        /// </summary>
        protected virtual IEnumerator OnM2C_Login(CommunicationBase e, M2C_Login protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 14336333. It shares a name stem with the handler for ID 817145 below.
        /// Both are reachable from the same switch, so one subclass can override either or both.
        /// </summary>
        protected virtual IEnumerator OnC2B_Login(CommunicationBase e, C2B_Login protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 817145.
        /// </summary>
        protected virtual IEnumerator OnB2C_Login(CommunicationBase e, B2C_Login protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 3148610. The base never touches e; an override that needs the connection
        /// gets the same object OnProtocolReceived was given.
        /// </summary>
        protected virtual IEnumerator OnC2M_CreateRole(CommunicationBase e, C2M_CreateRole protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 6853054. The battle-related handlers that follow are independent
        /// coroutines, and nothing in this class orders a create message before an update or
        /// finish.
        /// </summary>
        protected virtual IEnumerator OnB2C_CreateBattle(CommunicationBase e, B2C_CreateBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5658080. If an override yields, a later message with the same ID starts a
        /// second coroutine that can run alongside the first.
        /// </summary>
        protected virtual IEnumerator OnB2C_UpdateBattle(CommunicationBase e, B2C_UpdateBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 7755037.
        /// </summary>
        protected virtual IEnumerator OnB2C_FinishBattle(CommunicationBase e, B2C_FinishBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 183968.
        /// </summary>
        protected virtual IEnumerator OnC2B_Reconnect(CommunicationBase e, C2B_Reconnect protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 13774638.
        /// </summary>
        protected virtual IEnumerator OnC2B_FinishBattle(CommunicationBase e, C2B_FinishBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 12853697.
        /// </summary>
        protected virtual IEnumerator OnC2B_BattleAcceleration(CommunicationBase e, C2B_BattleAcceleration protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 1985800.
        /// </summary>
        protected virtual IEnumerator OnB2C_Reconnect(CommunicationBase e, B2C_Reconnect protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 7290319. This is a received message and is separate from OnDisconnect,
        /// which no case starts.
        /// </summary>
        protected virtual IEnumerator OnC2M_Disconnect(CommunicationBase e, C2M_Disconnect protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 217807.
        /// </summary>
        protected virtual IEnumerator OnC2B_CreateBattle(CommunicationBase e, C2B_CreateBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 9145457.
        /// </summary>
        protected virtual IEnumerator OnC2B_BattleCast(CommunicationBase e, C2B_BattleCast protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11034446. DB_ message types get a handler and a case just like every
        /// other type.
        /// </summary>
        protected virtual IEnumerator OnDB_StageObj(CommunicationBase e, DB_StageObj protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 6333980.
        /// </summary>
        protected virtual IEnumerator OnDB_StageCharacter(CommunicationBase e, DB_StageCharacter protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 9611102.
        /// </summary>
        protected virtual IEnumerator OnC2B_BattleHighlight(CommunicationBase e, C2B_BattleHighlight protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 15840079.
        /// </summary>
        protected virtual IEnumerator OnDB_StageRealPlayer(CommunicationBase e, DB_StageRealPlayer protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 6609895.
        /// </summary>
        protected virtual IEnumerator OnB2C_UpdateRealPlayer(CommunicationBase e, B2C_UpdateRealPlayer protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 13090022. Like Ping, its type name carries no prefix, but it is
        /// dispatched in the same way.
        /// </summary>
        protected virtual IEnumerator OnStageUIData(CommunicationBase e, StageUIData protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 6023725.
        /// </summary>
        protected virtual IEnumerator OnC2M_FBLogin(CommunicationBase e, C2M_FBLogin protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 7490301.
        /// </summary>
        protected virtual IEnumerator OnC2M_FBCreateRole(CommunicationBase e, C2M_FBCreateRole protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 9353436.
        /// </summary>
        protected virtual IEnumerator OnC2B_BattleCastSkill(CommunicationBase e, C2B_BattleCastSkill protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 16631330.
        /// </summary>
        protected virtual IEnumerator OnC2B_FBInvite(CommunicationBase e, C2B_FBInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 12755714.
        /// </summary>
        protected virtual IEnumerator OnB2C_FBInvite(CommunicationBase e, B2C_FBInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 9226457. The handler for ID 11973296 further down shares its name stem
        /// but is a separate override point.
        /// </summary>
        protected virtual IEnumerator OnC2B_ReviveCoin(CommunicationBase e, C2B_ReviveCoin protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 16490044.
        /// </summary>
        protected virtual IEnumerator OnC2B_ReviveAD(CommunicationBase e, C2B_ReviveAD protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 1774793.
        /// </summary>
        protected virtual IEnumerator OnC2B_SetPlayCharacter(CommunicationBase e, C2B_SetPlayCharacter protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5375317.
        /// </summary>
        protected virtual IEnumerator OnB2C_SetPlayCharacter(CommunicationBase e, B2C_SetPlayCharacter protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5791034.
        /// </summary>
        protected virtual IEnumerator OnC2B_SetPlayBoss(CommunicationBase e, C2B_SetPlayBoss protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 1268713.
        /// </summary>
        protected virtual IEnumerator OnB2C_SetPlayBoss(CommunicationBase e, B2C_SetPlayBoss protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 2844356.
        /// </summary>
        protected virtual IEnumerator OnC2B_Advertise(CommunicationBase e, C2B_Advertise protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 10837856.
        /// </summary>
        protected virtual IEnumerator OnB2C_Advertise(CommunicationBase e, B2C_Advertise protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 15903451. As a received message it goes through the switch, unlike
        /// OnDisconnect.
        /// </summary>
        protected virtual IEnumerator OnB2C_Disconnect(CommunicationBase e, B2C_Disconnect protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 4330517.
        /// </summary>
        protected virtual IEnumerator OnDB_PartyObj(CommunicationBase e, DB_PartyObj protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 15315676.
        /// </summary>
        protected virtual IEnumerator OnB2C_UpdateParty(CommunicationBase e, B2C_UpdateParty protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 7797994.
        /// </summary>
        protected virtual IEnumerator OnC2B_PartyStage(CommunicationBase e, C2B_PartyStage protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 6687935.
        /// </summary>
        protected virtual IEnumerator OnC2B_PartyJoin(CommunicationBase e, C2B_PartyJoin protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 16483272.
        /// </summary>
        protected virtual IEnumerator OnC2B_PartyBoss(CommunicationBase e, C2B_PartyBoss protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 642384.
        /// </summary>
        protected virtual IEnumerator OnC2B_PartySlot(CommunicationBase e, C2B_PartySlot protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 8575679. The base does nothing here, so without an override a B2C_Error
        /// message is dropped silently while OnProtocolReceived still returns true.
        /// </summary>
        protected virtual IEnumerator OnB2C_Error(CommunicationBase e, B2C_Error protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 4419369.
        /// </summary>
        protected virtual IEnumerator OnC2B_PartyKick(CommunicationBase e, C2B_PartyKick protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11126851.
        /// </summary>
        protected virtual IEnumerator OnC2B_PartyInvite(CommunicationBase e, C2B_PartyInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11042635.
        /// </summary>
        protected virtual IEnumerator OnB2C_PartyInvite(CommunicationBase e, B2C_PartyInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 9131689. Four message types in this group share the PartyInvite stem, and
        /// each has its own ID and handler.
        /// </summary>
        protected virtual IEnumerator OnB2M_PartyInvite(CommunicationBase e, B2M_PartyInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 12472731.
        /// </summary>
        protected virtual IEnumerator OnM2B_PartyInvite(CommunicationBase e, M2B_PartyInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 3878616.
        /// </summary>
        protected virtual IEnumerator OnC2B_PartyJoinable(CommunicationBase e, C2B_PartyJoinable protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 10323118.
        /// </summary>
        protected virtual IEnumerator OnB2C_PartyJoinable(CommunicationBase e, B2C_PartyJoinable protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 15959567. Nothing in this class tracks login state, so this handler and
        /// the login handlers above are started in whatever order their messages arrive.
        /// </summary>
        protected virtual IEnumerator OnC2M_Relogin(CommunicationBase e, C2M_Relogin protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5586820.
        /// </summary>
        protected virtual IEnumerator OnB2C_PrepareStage(CommunicationBase e, B2C_PrepareStage protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5829889.
        /// </summary>
        protected virtual IEnumerator OnC2B_CharacterAd(CommunicationBase e, C2B_CharacterAd protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 8902733.
        /// </summary>
        protected virtual IEnumerator OnB2C_CharacterAd(CommunicationBase e, B2C_CharacterAd protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 16544965.
        /// </summary>
        protected virtual IEnumerator OnC2B_BuyCharacter(CommunicationBase e, C2B_BuyCharacter protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 3971881.
        /// </summary>
        protected virtual IEnumerator OnB2C_BuyCharacter(CommunicationBase e, B2C_BuyCharacter protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 12486859.
        /// </summary>
        protected virtual IEnumerator OnDB_RankCountry(CommunicationBase e, DB_RankCountry protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 13711216.
        /// </summary>
        protected virtual IEnumerator OnC2M_RankCountry(CommunicationBase e, C2M_RankCountry protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 816514.
        /// </summary>
        protected virtual IEnumerator OnM2C_RankCountry(CommunicationBase e, M2C_RankCountry protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 4730280.
        /// </summary>
        protected virtual IEnumerator OnM2B_UpdateServerValue(CommunicationBase e, M2B_UpdateServerValue protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 1354807.
        /// </summary>
        protected virtual IEnumerator OnM2B_LeadCountry(CommunicationBase e, M2B_LeadCountry protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5639511.
        /// </summary>
        protected virtual IEnumerator OnB2C_LeadCountry(CommunicationBase e, B2C_LeadCountry protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11609697.
        /// </summary>
        protected virtual IEnumerator OnC2M_RankPlayer(CommunicationBase e, C2M_RankPlayer protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 2465589.
        /// </summary>
        protected virtual IEnumerator OnM2C_RankPlayer(CommunicationBase e, M2C_RankPlayer protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5618325.
        /// </summary>
        protected virtual IEnumerator OnC2B_AddBattleReward(CommunicationBase e, C2B_AddBattleReward protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 15230667.
        /// </summary>
        protected virtual IEnumerator OnB2C_AddBattleReward(CommunicationBase e, B2C_AddBattleReward protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11808401.
        /// </summary>
        protected virtual IEnumerator OnC2M_RankFriend(CommunicationBase e, C2M_RankFriend protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 16609277.
        /// </summary>
        protected virtual IEnumerator OnM2C_RankFriend(CommunicationBase e, M2C_RankFriend protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 1634191.
        /// </summary>
        protected virtual IEnumerator OnC2B_AchieveDone(CommunicationBase e, C2B_AchieveDone protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 1778940.
        /// </summary>
        protected virtual IEnumerator OnB2C_AchieveDone(CommunicationBase e, B2C_AchieveDone protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5743476. The component keeps no fields, so any count or other state an
        /// override needs must live in the subclass.
        /// </summary>
        protected virtual IEnumerator OnB2M_CountOnline(CommunicationBase e, B2M_CountOnline protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11808210.
        /// </summary>
        protected virtual IEnumerator OnC2B_AdStore(CommunicationBase e, C2B_AdStore protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 14756585.
        /// </summary>
        protected virtual IEnumerator OnB2C_AdStore(CommunicationBase e, B2C_AdStore protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 16170575.
        /// </summary>
        protected virtual IEnumerator OnC2B_ReviveSingle(CommunicationBase e, C2B_ReviveSingle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 12845510.
        /// </summary>
        protected virtual IEnumerator OnC2B_BuyStoreGoogle(CommunicationBase e, C2B_BuyStoreGoogle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5106790.
        /// </summary>
        protected virtual IEnumerator OnB2C_BuyStoreGoogle(CommunicationBase e, B2C_BuyStoreGoogle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 13247716.
        /// </summary>
        protected virtual IEnumerator OnC2B_BuyStoreIOS(CommunicationBase e, C2B_BuyStoreIOS protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 15113863.
        /// </summary>
        protected virtual IEnumerator OnB2C_BuyStoreIOS(CommunicationBase e, B2C_BuyStoreIOS protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 4510660.
        /// </summary>
        protected virtual IEnumerator OnDB_MarqueeData(CommunicationBase e, DB_MarqueeData protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 9342427.
        /// </summary>
        protected virtual IEnumerator OnC2B_GetGift(CommunicationBase e, C2B_GetGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 9288405.
        /// </summary>
        protected virtual IEnumerator OnB2C_GetGift(CommunicationBase e, B2C_GetGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5034277.
        /// </summary>
        protected virtual IEnumerator OnC2B_AllGetGift(CommunicationBase e, C2B_AllGetGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 1237245.
        /// </summary>
        protected virtual IEnumerator OnB2C_AllGetGift(CommunicationBase e, B2C_AllGetGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 8725273.
        /// </summary>
        protected virtual IEnumerator OnB2C_UpdateGift(CommunicationBase e, B2C_UpdateGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11188475.
        /// </summary>
        protected virtual IEnumerator OnM2B_ServerGift(CommunicationBase e, M2B_ServerGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 6032047.
        /// </summary>
        protected virtual IEnumerator OnM2B_TargetGift(CommunicationBase e, M2B_TargetGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 1356622.
        /// </summary>
        protected virtual IEnumerator OnC2B_AskFriend(CommunicationBase e, C2B_AskFriend protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 1582023.
        /// </summary>
        protected virtual IEnumerator OnB2C_AskFriend(CommunicationBase e, B2C_AskFriend protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5890271.
        /// </summary>
        protected virtual IEnumerator OnC2B_AskInvite(CommunicationBase e, C2B_AskInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 3207471.
        /// </summary>
        protected virtual IEnumerator OnB2C_AskInvite(CommunicationBase e, B2C_AskInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 3265208.
        /// </summary>
        protected virtual IEnumerator OnC2B_CancelInvite(CommunicationBase e, C2B_CancelInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5901340.
        /// </summary>
        protected virtual IEnumerator OnB2C_CancelInvite(CommunicationBase e, B2C_CancelInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 14399956.
        /// </summary>
        protected virtual IEnumerator OnC2B_AcceptInvite(CommunicationBase e, C2B_AcceptInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 3559050.
        /// </summary>
        protected virtual IEnumerator OnB2C_AcceptInvite(CommunicationBase e, B2C_AcceptInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5300743.
        /// </summary>
        protected virtual IEnumerator OnC2B_RemoveFriend(CommunicationBase e, C2B_RemoveFriend protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 2364827.
        /// </summary>
        protected virtual IEnumerator OnB2C_RemoveFriend(CommunicationBase e, B2C_RemoveFriend protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 754026.
        /// </summary>
        protected virtual IEnumerator OnC2B_Invite(CommunicationBase e, C2B_Invite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 8557350.
        /// </summary>
        protected virtual IEnumerator OnB2C_Invite(CommunicationBase e, B2C_Invite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 10109462.
        /// </summary>
        protected virtual IEnumerator OnC2B_AcceptAllInvite(CommunicationBase e, C2B_AcceptAllInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 14727083.
        /// </summary>
        protected virtual IEnumerator OnB2C_AcceptAllInvite(CommunicationBase e, B2C_AcceptAllInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 12085593.
        /// </summary>
        protected virtual IEnumerator OnC2B_AskAddFriend(CommunicationBase e, C2B_AskAddFriend protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 4321215.
        /// </summary>
        protected virtual IEnumerator OnB2C_AskAddFriend(CommunicationBase e, B2C_AskAddFriend protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 8721167.
        /// </summary>
        protected virtual IEnumerator OnC2B_AllInvite(CommunicationBase e, C2B_AllInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 4405973.
        /// </summary>
        protected virtual IEnumerator OnB2C_AllInvite(CommunicationBase e, B2C_AllInvite protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 4361916.
        /// </summary>
        protected virtual IEnumerator OnC2B_ShareScreenShot(CommunicationBase e, C2B_ShareScreenShot protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 10573467.
        /// </summary>
        protected virtual IEnumerator OnB2C_ShareScreenShot(CommunicationBase e, B2C_ShareScreenShot protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 3271182.
        /// </summary>
        protected virtual IEnumerator OnC2B_CreateTutorialBattle(CommunicationBase e, C2B_CreateTutorialBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11973296.
        /// </summary>
        protected virtual IEnumerator OnB2C_ReviveCoin(CommunicationBase e, B2C_ReviveCoin protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 3053807.
        /// </summary>
        protected virtual IEnumerator OnC2M_FBBind(CommunicationBase e, C2M_FBBind protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 3751716.
        /// </summary>
        protected virtual IEnumerator OnM2C_FBBind(CommunicationBase e, M2C_FBBind protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 5832563.
        /// </summary>
        protected virtual IEnumerator OnM2B_FBBind(CommunicationBase e, M2B_FBBind protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11593255.
        /// </summary>
        protected virtual IEnumerator OnC2B_CreateSingleBattle(CommunicationBase e, C2B_CreateSingleBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11762690.
        /// </summary>
        protected virtual IEnumerator OnC2B_QuestDone(CommunicationBase e, C2B_QuestDone protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11336564.
        /// </summary>
        protected virtual IEnumerator OnB2C_QuestDone(CommunicationBase e, B2C_QuestDone protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 9165978.
        /// </summary>
        protected virtual IEnumerator OnC2B_CreateIrairabouBattle(CommunicationBase e, C2B_CreateIrairabouBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 7350673.
        /// </summary>
        protected virtual IEnumerator OnC2B_CreateSingleBattleAd(CommunicationBase e, C2B_CreateSingleBattleAd protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 8468345. Handlers are protected virtual, so only subclasses can override
        /// them or call them directly.
        /// </summary>
        protected virtual IEnumerator OnB2C_Reset(CommunicationBase e, B2C_Reset protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11718816.
        /// </summary>
        protected virtual IEnumerator OnC2B_SendGift(CommunicationBase e, C2B_SendGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 13130415.
        /// </summary>
        protected virtual IEnumerator OnB2C_SendGift(CommunicationBase e, B2C_SendGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 1240051.
        /// </summary>
        protected virtual IEnumerator OnC2B_SendAllGift(CommunicationBase e, C2B_SendAllGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 14775384.
        /// </summary>
        protected virtual IEnumerator OnB2C_SendAllGift(CommunicationBase e, B2C_SendAllGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 3890976.
        /// </summary>
        protected virtual IEnumerator OnB2M_NoticeUpdateGift(CommunicationBase e, B2M_NoticeUpdateGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 12684448.
        /// </summary>
        protected virtual IEnumerator OnM2B_NoticeUpdateGift(CommunicationBase e, M2B_NoticeUpdateGift protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 10374493. The handler for ID 7523098, which shares its stem, is declared
        /// right after it, and the switch keeps the same order.
        /// </summary>
        protected virtual IEnumerator OnM2C_RankIrairabou(CommunicationBase e, M2C_RankIrairabou protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 7523098.
        /// </summary>
        protected virtual IEnumerator OnC2M_RankIrairabou(CommunicationBase e, C2M_RankIrairabou protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11174277. The type sharing its stem, handled for ID 565443, is declared
        /// further down after the battle-finish handlers.
        /// </summary>
        protected virtual IEnumerator OnB2M_BestIrairabou(CommunicationBase e, B2M_BestIrairabou protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 13404292.
        /// </summary>
        protected virtual IEnumerator OnC2B_Tutorial(CommunicationBase e, C2B_Tutorial protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 10799834.
        /// </summary>
        protected virtual IEnumerator OnB2C_FinishMultipleBattle(CommunicationBase e, B2C_FinishMultipleBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 2385362.
        /// </summary>
        protected virtual IEnumerator OnB2C_FinishIrairabouBattle(CommunicationBase e, B2C_FinishIrairabouBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 565443.
        /// </summary>
        protected virtual IEnumerator OnM2B_BestIrairabou(CommunicationBase e, M2B_BestIrairabou protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 15441809.
        /// </summary>
        protected virtual IEnumerator OnC2B_CreateActivityBattle(CommunicationBase e, C2B_CreateActivityBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 11478614.
        /// </summary>
        protected virtual IEnumerator OnC2B_CreateCollectCoinBattle(CommunicationBase e, C2B_CreateCollectCoinBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 14336965.
        /// </summary>
        protected virtual IEnumerator OnB2C_FinishCollectCoinBattle(CommunicationBase e, B2C_FinishCollectCoinBattle protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 6981854.
        /// </summary>
        protected virtual IEnumerator OnC2M_RankCollectCoin(CommunicationBase e, C2M_RankCollectCoin protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 7447737.
        /// </summary>
        protected virtual IEnumerator OnM2C_RankCollectCoin(CommunicationBase e, M2C_RankCollectCoin protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 12240907.
        /// </summary>
        protected virtual IEnumerator OnM2B_BestCollectCoin(CommunicationBase e, M2B_BestCollectCoin protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 15272809.
        /// </summary>
        protected virtual IEnumerator OnB2M_BestCollectCoin(CommunicationBase e, B2M_BestCollectCoin protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 14779057.
        /// </summary>
        protected virtual IEnumerator OnC2M_TwitterLogin(CommunicationBase e, C2M_TwitterLogin protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 16410428.
        /// </summary>
        protected virtual IEnumerator OnC2M_TwitterCreateRole(CommunicationBase e, C2M_TwitterCreateRole protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 8191996.
        /// </summary>
        protected virtual IEnumerator OnC2M_TwitterBind(CommunicationBase e, C2M_TwitterBind protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 716244.
        /// </summary>
        protected virtual IEnumerator OnM2C_TwitterBind(CommunicationBase e, M2C_TwitterBind protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 1733475.
        /// </summary>
        protected virtual IEnumerator OnM2B_TwitterBind(CommunicationBase e, M2B_TwitterBind protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 8253419. The tutorial-related types share no code path beyond the switch,
        /// the same as every other type.
        /// </summary>
        protected virtual IEnumerator OnC2B_SkipTutorial(CommunicationBase e, C2B_SkipTutorial protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 16083511.
        /// </summary>
        protected virtual IEnumerator OnB2C_InviteRedDot(CommunicationBase e, B2C_InviteRedDot protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 13027827.
        /// </summary>
        protected virtual IEnumerator OnB2M_InviteRedDot(CommunicationBase e, B2M_InviteRedDot protocol)
        {
            yield break;
        }

        /// <summary>
        /// Started for ID 1550994. This is the last handler and matches the last case in the
        /// switch.
        /// </summary>
        protected virtual IEnumerator OnM2B_InviteRedDot(CommunicationBase e, M2B_InviteRedDot protocol)
        {
            yield break;
        }

        /// <summary>
        /// Dispatches one received message. It picks the case whose constant equals uProtocolID,
        /// constructs that message type with unpacker, and hands the message and e to the matching
        /// handler through StartCoroutine. The message is created as an argument before the handler
        /// starts, so if its constructor throws, nothing is started and the exception leaves this
        /// method. True means only that the ID was recognized and a coroutine was started, not that
        /// handling finished. For example, ID 12081173 builds a Ping and returns true at once,
        /// while ID 0 matches no case and returns false.
        /// </summary>
        public bool OnProtocolReceived(CommunicationBase e, uint uProtocolID, BinaryUnpacker unpacker)
        {
            // Each case label is a distinct uint constant. C# rejects duplicate labels, so one ID
            // can never reach two handlers. The IDs follow no numeric order, so look a message up
            // by its type name rather than by its number.
            switch (uProtocolID)
            {
                // Every case repeats the same three steps: construct, start, return true. Unity
                // runs a started coroutine up to its first yield inside the StartCoroutine call,
                // so an override's code before its first yield executes before this method
                // returns. Later steps run on following frames, interleaved with any other
                // handlers still running.
                case 12081173:
                    StartCoroutine(OnPing(e, new Ping(unpacker)));
                    return true;

                // From here on each case differs only in its constant, message type and handler.
                // The constant is the only link between an incoming ID and its type, so a wrong
                // constant routes the data to another handler or to the false return.
                case 9796969:
                    StartCoroutine(OnB2M_Login(e, new B2M_Login(unpacker)));
                    return true;

                case 14762231:
                    StartCoroutine(OnM2B_Login(e, new M2B_Login(unpacker)));
                    return true;

                case 13079568:
                    StartCoroutine(OnC2M_Login(e, new C2M_Login(unpacker)));
                    return true;

                case 4768600:
                    StartCoroutine(OnM2B_DisconnectClient(e, new M2B_DisconnectClient(unpacker)));
                    return true;

                case 13289398:
                    StartCoroutine(OnM2B_ClientLogin(e, new M2B_ClientLogin(unpacker)));
                    return true;

                case 16100519:
                    StartCoroutine(OnM2C_Login(e, new M2C_Login(unpacker)));
                    return true;

                case 14336333:
                    StartCoroutine(OnC2B_Login(e, new C2B_Login(unpacker)));
                    return true;

                case 817145:
                    StartCoroutine(OnB2C_Login(e, new B2C_Login(unpacker)));
                    return true;

                case 3148610:
                    StartCoroutine(OnC2M_CreateRole(e, new C2M_CreateRole(unpacker)));
                    return true;

                case 6853054:
                    StartCoroutine(OnB2C_CreateBattle(e, new B2C_CreateBattle(unpacker)));
                    return true;

                case 5658080:
                    StartCoroutine(OnB2C_UpdateBattle(e, new B2C_UpdateBattle(unpacker)));
                    return true;

                case 7755037:
                    StartCoroutine(OnB2C_FinishBattle(e, new B2C_FinishBattle(unpacker)));
                    return true;

                case 183968:
                    StartCoroutine(OnC2B_Reconnect(e, new C2B_Reconnect(unpacker)));
                    return true;

                case 13774638:
                    StartCoroutine(OnC2B_FinishBattle(e, new C2B_FinishBattle(unpacker)));
                    return true;

                case 12853697:
                    StartCoroutine(OnC2B_BattleAcceleration(e, new C2B_BattleAcceleration(unpacker)));
                    return true;

                case 1985800:
                    StartCoroutine(OnB2C_Reconnect(e, new B2C_Reconnect(unpacker)));
                    return true;

                case 7290319:
                    StartCoroutine(OnC2M_Disconnect(e, new C2M_Disconnect(unpacker)));
                    return true;

                case 217807:
                    StartCoroutine(OnC2B_CreateBattle(e, new C2B_CreateBattle(unpacker)));
                    return true;

                case 9145457:
                    StartCoroutine(OnC2B_BattleCast(e, new C2B_BattleCast(unpacker)));
                    return true;

                case 11034446:
                    StartCoroutine(OnDB_StageObj(e, new DB_StageObj(unpacker)));
                    return true;

                case 6333980:
                    StartCoroutine(OnDB_StageCharacter(e, new DB_StageCharacter(unpacker)));
                    return true;

                case 9611102:
                    StartCoroutine(OnC2B_BattleHighlight(e, new C2B_BattleHighlight(unpacker)));
                    return true;

                case 15840079:
                    StartCoroutine(OnDB_StageRealPlayer(e, new DB_StageRealPlayer(unpacker)));
                    return true;

                case 6609895:
                    StartCoroutine(OnB2C_UpdateRealPlayer(e, new B2C_UpdateRealPlayer(unpacker)));
                    return true;

                case 13090022:
                    StartCoroutine(OnStageUIData(e, new StageUIData(unpacker)));
                    return true;

                case 6023725:
                    StartCoroutine(OnC2M_FBLogin(e, new C2M_FBLogin(unpacker)));
                    return true;

                case 7490301:
                    StartCoroutine(OnC2M_FBCreateRole(e, new C2M_FBCreateRole(unpacker)));
                    return true;

                case 9353436:
                    StartCoroutine(OnC2B_BattleCastSkill(e, new C2B_BattleCastSkill(unpacker)));
                    return true;

                case 16631330:
                    StartCoroutine(OnC2B_FBInvite(e, new C2B_FBInvite(unpacker)));
                    return true;

                case 12755714:
                    StartCoroutine(OnB2C_FBInvite(e, new B2C_FBInvite(unpacker)));
                    return true;

                case 9226457:
                    StartCoroutine(OnC2B_ReviveCoin(e, new C2B_ReviveCoin(unpacker)));
                    return true;

                case 16490044:
                    StartCoroutine(OnC2B_ReviveAD(e, new C2B_ReviveAD(unpacker)));
                    return true;

                case 1774793:
                    StartCoroutine(OnC2B_SetPlayCharacter(e, new C2B_SetPlayCharacter(unpacker)));
                    return true;

                case 5375317:
                    StartCoroutine(OnB2C_SetPlayCharacter(e, new B2C_SetPlayCharacter(unpacker)));
                    return true;

                case 5791034:
                    StartCoroutine(OnC2B_SetPlayBoss(e, new C2B_SetPlayBoss(unpacker)));
                    return true;

                case 1268713:
                    StartCoroutine(OnB2C_SetPlayBoss(e, new B2C_SetPlayBoss(unpacker)));
                    return true;

                case 2844356:
                    StartCoroutine(OnC2B_Advertise(e, new C2B_Advertise(unpacker)));
                    return true;

                case 10837856:
                    StartCoroutine(OnB2C_Advertise(e, new B2C_Advertise(unpacker)));
                    return true;

                case 15903451:
                    StartCoroutine(OnB2C_Disconnect(e, new B2C_Disconnect(unpacker)));
                    return true;

                case 4330517:
                    StartCoroutine(OnDB_PartyObj(e, new DB_PartyObj(unpacker)));
                    return true;

                case 15315676:
                    StartCoroutine(OnB2C_UpdateParty(e, new B2C_UpdateParty(unpacker)));
                    return true;

                case 7797994:
                    StartCoroutine(OnC2B_PartyStage(e, new C2B_PartyStage(unpacker)));
                    return true;

                case 6687935:
                    StartCoroutine(OnC2B_PartyJoin(e, new C2B_PartyJoin(unpacker)));
                    return true;

                case 16483272:
                    StartCoroutine(OnC2B_PartyBoss(e, new C2B_PartyBoss(unpacker)));
                    return true;

                case 642384:
                    StartCoroutine(OnC2B_PartySlot(e, new C2B_PartySlot(unpacker)));
                    return true;

                // This case returns true like the rest; the boolean reports routing only, and
                // acting on the content of the message is left to the handler.
                case 8575679:
                    StartCoroutine(OnB2C_Error(e, new B2C_Error(unpacker)));
                    return true;

                case 4419369:
                    StartCoroutine(OnC2B_PartyKick(e, new C2B_PartyKick(unpacker)));
                    return true;

                case 11126851:
                    StartCoroutine(OnC2B_PartyInvite(e, new C2B_PartyInvite(unpacker)));
                    return true;

                case 11042635:
                    StartCoroutine(OnB2C_PartyInvite(e, new B2C_PartyInvite(unpacker)));
                    return true;

                case 9131689:
                    StartCoroutine(OnB2M_PartyInvite(e, new B2M_PartyInvite(unpacker)));
                    return true;

                case 12472731:
                    StartCoroutine(OnM2B_PartyInvite(e, new M2B_PartyInvite(unpacker)));
                    return true;

                case 3878616:
                    StartCoroutine(OnC2B_PartyJoinable(e, new C2B_PartyJoinable(unpacker)));
                    return true;

                case 10323118:
                    StartCoroutine(OnB2C_PartyJoinable(e, new B2C_PartyJoinable(unpacker)));
                    return true;

                case 15959567:
                    StartCoroutine(OnC2M_Relogin(e, new C2M_Relogin(unpacker)));
                    return true;

                case 5586820:
                    StartCoroutine(OnB2C_PrepareStage(e, new B2C_PrepareStage(unpacker)));
                    return true;

                case 5829889:
                    StartCoroutine(OnC2B_CharacterAd(e, new C2B_CharacterAd(unpacker)));
                    return true;

                case 8902733:
                    StartCoroutine(OnB2C_CharacterAd(e, new B2C_CharacterAd(unpacker)));
                    return true;

                case 16544965:
                    StartCoroutine(OnC2B_BuyCharacter(e, new C2B_BuyCharacter(unpacker)));
                    return true;

                case 3971881:
                    StartCoroutine(OnB2C_BuyCharacter(e, new B2C_BuyCharacter(unpacker)));
                    return true;

                case 12486859:
                    StartCoroutine(OnDB_RankCountry(e, new DB_RankCountry(unpacker)));
                    return true;

                case 13711216:
                    StartCoroutine(OnC2M_RankCountry(e, new C2M_RankCountry(unpacker)));
                    return true;

                case 816514:
                    StartCoroutine(OnM2C_RankCountry(e, new M2C_RankCountry(unpacker)));
                    return true;

                case 4730280:
                    StartCoroutine(OnM2B_UpdateServerValue(e, new M2B_UpdateServerValue(unpacker)));
                    return true;

                case 1354807:
                    StartCoroutine(OnM2B_LeadCountry(e, new M2B_LeadCountry(unpacker)));
                    return true;

                case 5639511:
                    StartCoroutine(OnB2C_LeadCountry(e, new B2C_LeadCountry(unpacker)));
                    return true;

                case 11609697:
                    StartCoroutine(OnC2M_RankPlayer(e, new C2M_RankPlayer(unpacker)));
                    return true;

                case 2465589:
                    StartCoroutine(OnM2C_RankPlayer(e, new M2C_RankPlayer(unpacker)));
                    return true;

                case 5618325:
                    StartCoroutine(OnC2B_AddBattleReward(e, new C2B_AddBattleReward(unpacker)));
                    return true;

                case 15230667:
                    StartCoroutine(OnB2C_AddBattleReward(e, new B2C_AddBattleReward(unpacker)));
                    return true;

                case 11808401:
                    StartCoroutine(OnC2M_RankFriend(e, new C2M_RankFriend(unpacker)));
                    return true;

                case 16609277:
                    StartCoroutine(OnM2C_RankFriend(e, new M2C_RankFriend(unpacker)));
                    return true;

                case 1634191:
                    StartCoroutine(OnC2B_AchieveDone(e, new C2B_AchieveDone(unpacker)));
                    return true;

                case 1778940:
                    StartCoroutine(OnB2C_AchieveDone(e, new B2C_AchieveDone(unpacker)));
                    return true;

                case 5743476:
                    StartCoroutine(OnB2M_CountOnline(e, new B2M_CountOnline(unpacker)));
                    return true;

                case 11808210:
                    StartCoroutine(OnC2B_AdStore(e, new C2B_AdStore(unpacker)));
                    return true;

                case 14756585:
                    StartCoroutine(OnB2C_AdStore(e, new B2C_AdStore(unpacker)));
                    return true;

                case 16170575:
                    StartCoroutine(OnC2B_ReviveSingle(e, new C2B_ReviveSingle(unpacker)));
                    return true;

                case 12845510:
                    StartCoroutine(OnC2B_BuyStoreGoogle(e, new C2B_BuyStoreGoogle(unpacker)));
                    return true;

                case 5106790:
                    StartCoroutine(OnB2C_BuyStoreGoogle(e, new B2C_BuyStoreGoogle(unpacker)));
                    return true;

                case 13247716:
                    StartCoroutine(OnC2B_BuyStoreIOS(e, new C2B_BuyStoreIOS(unpacker)));
                    return true;

                case 15113863:
                    StartCoroutine(OnB2C_BuyStoreIOS(e, new B2C_BuyStoreIOS(unpacker)));
                    return true;

                case 4510660:
                    StartCoroutine(OnDB_MarqueeData(e, new DB_MarqueeData(unpacker)));
                    return true;

                case 9342427:
                    StartCoroutine(OnC2B_GetGift(e, new C2B_GetGift(unpacker)));
                    return true;

                case 9288405:
                    StartCoroutine(OnB2C_GetGift(e, new B2C_GetGift(unpacker)));
                    return true;

                case 5034277:
                    StartCoroutine(OnC2B_AllGetGift(e, new C2B_AllGetGift(unpacker)));
                    return true;

                case 1237245:
                    StartCoroutine(OnB2C_AllGetGift(e, new B2C_AllGetGift(unpacker)));
                    return true;

                case 8725273:
                    StartCoroutine(OnB2C_UpdateGift(e, new B2C_UpdateGift(unpacker)));
                    return true;

                case 11188475:
                    StartCoroutine(OnM2B_ServerGift(e, new M2B_ServerGift(unpacker)));
                    return true;

                case 6032047:
                    StartCoroutine(OnM2B_TargetGift(e, new M2B_TargetGift(unpacker)));
                    return true;

                case 1356622:
                    StartCoroutine(OnC2B_AskFriend(e, new C2B_AskFriend(unpacker)));
                    return true;

                case 1582023:
                    StartCoroutine(OnB2C_AskFriend(e, new B2C_AskFriend(unpacker)));
                    return true;

                case 5890271:
                    StartCoroutine(OnC2B_AskInvite(e, new C2B_AskInvite(unpacker)));
                    return true;

                case 3207471:
                    StartCoroutine(OnB2C_AskInvite(e, new B2C_AskInvite(unpacker)));
                    return true;

                case 3265208:
                    StartCoroutine(OnC2B_CancelInvite(e, new C2B_CancelInvite(unpacker)));
                    return true;

                case 5901340:
                    StartCoroutine(OnB2C_CancelInvite(e, new B2C_CancelInvite(unpacker)));
                    return true;

                case 14399956:
                    StartCoroutine(OnC2B_AcceptInvite(e, new C2B_AcceptInvite(unpacker)));
                    return true;

                case 3559050:
                    StartCoroutine(OnB2C_AcceptInvite(e, new B2C_AcceptInvite(unpacker)));
                    return true;

                case 5300743:
                    StartCoroutine(OnC2B_RemoveFriend(e, new C2B_RemoveFriend(unpacker)));
                    return true;

                case 2364827:
                    StartCoroutine(OnB2C_RemoveFriend(e, new B2C_RemoveFriend(unpacker)));
                    return true;

                case 754026:
                    StartCoroutine(OnC2B_Invite(e, new C2B_Invite(unpacker)));
                    return true;

                case 8557350:
                    StartCoroutine(OnB2C_Invite(e, new B2C_Invite(unpacker)));
                    return true;

                case 10109462:
                    StartCoroutine(OnC2B_AcceptAllInvite(e, new C2B_AcceptAllInvite(unpacker)));
                    return true;

                case 14727083:
                    StartCoroutine(OnB2C_AcceptAllInvite(e, new B2C_AcceptAllInvite(unpacker)));
                    return true;

                case 12085593:
                    StartCoroutine(OnC2B_AskAddFriend(e, new C2B_AskAddFriend(unpacker)));
                    return true;

                case 4321215:
                    StartCoroutine(OnB2C_AskAddFriend(e, new B2C_AskAddFriend(unpacker)));
                    return true;

                case 8721167:
                    StartCoroutine(OnC2B_AllInvite(e, new C2B_AllInvite(unpacker)));
                    return true;

                case 4405973:
                    StartCoroutine(OnB2C_AllInvite(e, new B2C_AllInvite(unpacker)));
                    return true;

                case 4361916:
                    StartCoroutine(OnC2B_ShareScreenShot(e, new C2B_ShareScreenShot(unpacker)));
                    return true;

                case 10573467:
                    StartCoroutine(OnB2C_ShareScreenShot(e, new B2C_ShareScreenShot(unpacker)));
                    return true;

                case 3271182:
                    StartCoroutine(OnC2B_CreateTutorialBattle(e, new C2B_CreateTutorialBattle(unpacker)));
                    return true;

                case 11973296:
                    StartCoroutine(OnB2C_ReviveCoin(e, new B2C_ReviveCoin(unpacker)));
                    return true;

                case 3053807:
                    StartCoroutine(OnC2M_FBBind(e, new C2M_FBBind(unpacker)));
                    return true;

                case 3751716:
                    StartCoroutine(OnM2C_FBBind(e, new M2C_FBBind(unpacker)));
                    return true;

                case 5832563:
                    StartCoroutine(OnM2B_FBBind(e, new M2B_FBBind(unpacker)));
                    return true;

                case 11593255:
                    StartCoroutine(OnC2B_CreateSingleBattle(e, new C2B_CreateSingleBattle(unpacker)));
                    return true;

                case 11762690:
                    StartCoroutine(OnC2B_QuestDone(e, new C2B_QuestDone(unpacker)));
                    return true;

                case 11336564:
                    StartCoroutine(OnB2C_QuestDone(e, new B2C_QuestDone(unpacker)));
                    return true;

                case 9165978:
                    StartCoroutine(OnC2B_CreateIrairabouBattle(e, new C2B_CreateIrairabouBattle(unpacker)));
                    return true;

                case 7350673:
                    StartCoroutine(OnC2B_CreateSingleBattleAd(e, new C2B_CreateSingleBattleAd(unpacker)));
                    return true;

                case 8468345:
                    StartCoroutine(OnB2C_Reset(e, new B2C_Reset(unpacker)));
                    return true;

                case 11718816:
                    StartCoroutine(OnC2B_SendGift(e, new C2B_SendGift(unpacker)));
                    return true;

                case 13130415:
                    StartCoroutine(OnB2C_SendGift(e, new B2C_SendGift(unpacker)));
                    return true;

                case 1240051:
                    StartCoroutine(OnC2B_SendAllGift(e, new C2B_SendAllGift(unpacker)));
                    return true;

                case 14775384:
                    StartCoroutine(OnB2C_SendAllGift(e, new B2C_SendAllGift(unpacker)));
                    return true;

                case 3890976:
                    StartCoroutine(OnB2M_NoticeUpdateGift(e, new B2M_NoticeUpdateGift(unpacker)));
                    return true;

                case 12684448:
                    StartCoroutine(OnM2B_NoticeUpdateGift(e, new M2B_NoticeUpdateGift(unpacker)));
                    return true;

                case 10374493:
                    StartCoroutine(OnM2C_RankIrairabou(e, new M2C_RankIrairabou(unpacker)));
                    return true;

                case 7523098:
                    StartCoroutine(OnC2M_RankIrairabou(e, new C2M_RankIrairabou(unpacker)));
                    return true;

                case 11174277:
                    StartCoroutine(OnB2M_BestIrairabou(e, new B2M_BestIrairabou(unpacker)));
                    return true;

                case 13404292:
                    StartCoroutine(OnC2B_Tutorial(e, new C2B_Tutorial(unpacker)));
                    return true;

                case 10799834:
                    StartCoroutine(OnB2C_FinishMultipleBattle(e, new B2C_FinishMultipleBattle(unpacker)));
                    return true;

                case 2385362:
                    StartCoroutine(OnB2C_FinishIrairabouBattle(e, new B2C_FinishIrairabouBattle(unpacker)));
                    return true;

                case 565443:
                    StartCoroutine(OnM2B_BestIrairabou(e, new M2B_BestIrairabou(unpacker)));
                    return true;

                case 15441809:
                    StartCoroutine(OnC2B_CreateActivityBattle(e, new C2B_CreateActivityBattle(unpacker)));
                    return true;

                case 11478614:
                    StartCoroutine(OnC2B_CreateCollectCoinBattle(e, new C2B_CreateCollectCoinBattle(unpacker)));
                    return true;

                case 14336965:
                    StartCoroutine(OnB2C_FinishCollectCoinBattle(e, new B2C_FinishCollectCoinBattle(unpacker)));
                    return true;

                case 6981854:
                    StartCoroutine(OnC2M_RankCollectCoin(e, new C2M_RankCollectCoin(unpacker)));
                    return true;

                case 7447737:
                    StartCoroutine(OnM2C_RankCollectCoin(e, new M2C_RankCollectCoin(unpacker)));
                    return true;

                case 12240907:
                    StartCoroutine(OnM2B_BestCollectCoin(e, new M2B_BestCollectCoin(unpacker)));
                    return true;

                case 15272809:
                    StartCoroutine(OnB2M_BestCollectCoin(e, new B2M_BestCollectCoin(unpacker)));
                    return true;

                case 14779057:
                    StartCoroutine(OnC2M_TwitterLogin(e, new C2M_TwitterLogin(unpacker)));
                    return true;

                case 16410428:
                    StartCoroutine(OnC2M_TwitterCreateRole(e, new C2M_TwitterCreateRole(unpacker)));
                    return true;

                case 8191996:
                    StartCoroutine(OnC2M_TwitterBind(e, new C2M_TwitterBind(unpacker)));
                    return true;

                case 716244:
                    StartCoroutine(OnM2C_TwitterBind(e, new M2C_TwitterBind(unpacker)));
                    return true;

                case 1733475:
                    StartCoroutine(OnM2B_TwitterBind(e, new M2B_TwitterBind(unpacker)));
                    return true;

                case 8253419:
                    StartCoroutine(OnC2B_SkipTutorial(e, new C2B_SkipTutorial(unpacker)));
                    return true;

                case 16083511:
                    StartCoroutine(OnB2C_InviteRedDot(e, new B2C_InviteRedDot(unpacker)));
                    return true;

                case 13027827:
                    StartCoroutine(OnB2M_InviteRedDot(e, new B2M_InviteRedDot(unpacker)));
                    return true;

                // This is the last case. A new message type needs both a case here and a virtual
                // handler above; a handler without a case is never started by this method.
                case 1550994:
                    StartCoroutine(OnM2B_InviteRedDot(e, new M2B_InviteRedDot(unpacker)));
                    return true;

            }
            // Reached only when no case matched. The unpacker is not touched on this path, so
            // dealing with the unread message is left to the caller.
            return false;
        }
    }
}
