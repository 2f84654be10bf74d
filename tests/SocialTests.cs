extern alias server;
using System;
using System.Collections;
using System.Linq;
using server::StandInServer;
using UnityEngine;
using Xunit;

/// <summary>J35-J38: friends and mail (social), the player market (Market) and the PvP list (pvpScene).</summary>
public class SocialTests
{
    /// <summary>
    /// Game.Serial is appended to the prefix, so each player a test creates gets a nickname built
    /// from it.
    /// </summary>
    static string Nick(string prefix) { return prefix + Game.Serial; }

    /// <summary>A tap on a button that carries a SubEventTrigger: press, release, click, then its tween.</summary>
    static string[] Tap(string button)
    {
        // The commands are returned, not run, so a caller passes them to Game.Run or joins them
        // with others.
        return new[] { "send " + button + " OnPress true", "send " + button + " OnPress false", "send " + button + " OnClick", "wait 0.2" };
    }

    /// <summary>From the lobby: the top bar's social button, then friends (btnFreid), mail (btnPost) or market (btnMarket).</summary>
    static void Open(string button) { Game.Run("send CoinDataManager BtnSocial", "wait 1", "send SocialPopup " + button, "wait 6"); }

    /// <summary>Starts an earlier device again: it signs in as the same guest and reaches the lobby.</summary>
    static void Back(string device) { Game.Start(device); Game.Run("wait 12", "send IntroManager guestLogin", "wait 6"); }

    /// <summary>
    /// Runs the read under the server lock and hands back its result.
    /// </summary>
    static T Locked<T>(Func<T> read) { lock (Game.Server.Sync) return read(); }

    /// <summary>A request or friendship is kept as a pair of rows, one on each side.</summary>
    static void Relate(UserState a, string aType, UserState b, string bType)
    {
        // The two rows carry different types for the two sides. A pending request is "Send" on the
        // asker's row and "Receive" on the other's, while a friendship is "Friend" on both.
        lock (Game.Server.Sync)
        {
            a.Friends.Add(new Friend { FriendId = b.Id, Type = aType });
            b.Friends.Add(new Friend { FriendId = a.Id, Type = bType });
        }
    }

    /// <summary>
    /// SeedWorld runs on every call before the lookup by id, so the seeded users such as "9001"
    /// exist however many times Seed is called.
    /// </summary>
    static UserState Seed(string id) { lock (Game.Server.Sync) { Game.Server.SeedWorld(); return Game.Server.FindUser(id); } }

    [Fact]
    public void FriendsSendAcceptAndDeleteARequestBetweenTwoPlayers()
    {
        Game.EnterLobby(Nick("가람"));
        // The first player's device id is kept before the second EnterLobby, so Back can later
        // sign that player in again.
        string deviceA = Settings.Get("device_id");
        UserState a = Game.User;
        Game.EnterLobby(Nick("나래"));
        UserState b = Game.User;
        Open("btnFreid");
        Assert.Contains("Friend/inviteFriend: 등록된 친구 : 0 / 30", Game.Screen);
        Game.Run("send Friend btnTap ADD", "type search " + a.Nickname, "send Friend btnSearchF", "wait 0.5");
        Assert.Contains("Friend/ADD/Grid/Friend_Item(Clone)/Name: Lv1 " + a.Nickname, Game.Screen);
        Game.Run(Tap("invite[1]"));
        Game.Run("send Friend btnTap SEND", "wait 0.1");
        Assert.Contains("Friend/SEND/Grid/Friend_Item(Clone)/Name: Lv1 " + a.Nickname, Game.Screen);
        // A sent invite shows in the second player's SEND tab and is stored as a "Send" row on
        // that player's side.
        Assert.Equal("Send", Locked(() => b.Friends.Single(f => f.FriendId == a.Id).Type));

        Back(deviceA);
        Open("btnFreid");
        Game.Run("send Friend btnTap RECEIVE", "wait 0.1");
        Assert.Contains("Friend/RECEIVE/Grid/Friend_Item(Clone)/Name: Lv1 " + b.Nickname, Game.Screen);
        Game.Run(Tap("ok[1]"));
        Game.Run("send Friend btnTap LIST", "wait 0.1");
        Assert.Contains("Friend/LIST/Grid/Friend_Item(Clone)/Name: Lv1 " + b.Nickname, Game.Screen);
        Assert.Contains("등록된 친구 : 1 / 30", Game.Screen);
        // Accepting on the first player's side turns the other side's row into "Friend".
        Assert.Equal("Friend", Locked(() => b.Friends.Single(f => f.FriendId == a.Id).Type));

        Game.Run(Tap("del[1]"));
        Assert.Contains("lblText: 친구 목록에서 삭제 하시겠습니까?.", Game.Screen);
        Game.Run("send popup BtnOk", "wait 0.5");
        Assert.Contains("등록된 친구 : 0 / 30", Game.Screen);
        Assert.DoesNotContain(b.Nickname, Game.Screen);
        // Deleting after the confirm popup removes the row on both sides.
        Assert.Empty(Locked(() => a.Friends.Concat(b.Friends).ToList()));
    }

    [Fact]
    public void SearchNeedsTextSkipsARepeatAndSaysWhenNoOneMatches()
    {
        Game.EnterLobby(Nick("검색"));
        Open("btnFreid");
        Game.Run("send Friend btnTap ADD", "type search 없는사람", "send Friend btnSearchF", "wait 0.5");
        Assert.Contains("popup/Popup/lblText: 해당 검색어와 일치하는 유저가 없습니다.", Game.Screen);
        // The same search is sent again without new text, and no popup follows this time.
        Game.Run("send popup BtnOk", "wait 0.5", "send Friend btnSearchF", "wait 0.5");
        Assert.DoesNotContain("popup/Popup/lblText", Game.Screen);
        // Clearing the search text brings up rows in the EQUALS grid; a search with empty text
        // then asks for input.
        Game.Run("type search", "wait 0.1");
        Assert.Contains("Friend/EQUALS/Grid/Friend_Item(Clone)/Name", Game.Screen);
        Game.Run("send Friend btnSearchF", "wait 0.5");
        Assert.Contains("popup/Popup/lblText: 검색어를 입력해 주세요.", Game.Screen);
    }

    [Theory]
    [InlineData("Friend", "Friend", "이미 친구목록에 있습니다.")]
    [InlineData("Send", "Receive", "이미 요청 목록에 있습니다.")]
    [InlineData("Receive", "Send", "이미 요청 받은 목록에 있습니다.")]
    [InlineData(null, null, "친구 ID 정보 오류.")]
    public void ARequestToAFriendAPendingOneOrYourselfIsRefused(string mine, string theirs, string message)
    {
        Game.EnterLobby(Nick("거부"));
        // With mine null, the player searches for their own nickname, since other is the same user
        // and no rows are made.
        UserState me = Game.User, other = mine == null ? me : Seed("9002");
        if (mine != null) Relate(me, mine, other, theirs);
        Open("btnFreid");
        Game.Run("send Friend btnTap ADD", "type search " + other.Nickname, "send Friend btnSearchF", "wait 0.5");
        Game.Run(Tap("invite[1]"));
        Assert.Contains("popup/Popup/lblText: " + message, Game.Screen);
        // A refused invite adds no row: the count stays at the one seeded row, or at zero in the
        // self case.
        Assert.Equal(mine == null ? 0 : 1, Locked(() => me.Friends.Count));
    }

    [Fact]
    public void ThirtyFriendsIsTheLimitOnEitherSide()
    {
        Game.EnterLobby(Nick("인기"));
        UserState full = Game.User;
        lock (Game.Server.Sync)
            for (int i = 0; i < 30; i++)
            {
                // Each new user takes the largest id so far plus one, so the 30 ids never clash.
                var other = new UserState { Id = Game.Server.Users.Max(u => u.Id) + 1 };
                Game.Server.Users.Add(other);
                Relate(full, "Friend", other, "Friend");
            }
        // A pending request from a seeded user gives the RECEIVE tab a row, so accepting can be
        // tried against the full list.
        Relate(full, "Receive", Seed("9003"), "Send");
        Open("btnFreid");
        Assert.Contains("등록된 친구 : 30 / 30", Game.Screen);
        Game.Run("send Friend btnTap ADD", "wait 0.1");
        Game.Run(Tap("invite[1]"));
        Assert.Contains("popup/Popup/lblText: 더 이상 친구를 등록할 수 없습니다.", Game.Screen);
        Game.Run("send popup BtnOk", "wait 0.5", "send Friend btnTap RECEIVE", "wait 0.1");
        Game.Run(Tap("ok[1]"));
        Assert.Contains("popup/Popup/lblText: 더 이상 친구를 등록할 수 없습니다", Game.Screen);
        // 31 is the 30 friends plus the pending row; neither the invite nor the accept changed
        // anything.
        Assert.Equal(31, Locked(() => full.Friends.Count));

        Game.EnterLobby(Nick("팬"));
        Open("btnFreid");
        // A second player tries to invite the full player and is refused for the other side's
        // list, and gets no row either.
        Game.Run("send Friend btnTap ADD", "type search " + full.Nickname, "send Friend btnSearchF", "wait 0.5");
        Game.Run(Tap("invite[1]"));
        Assert.Contains("popup/Popup/lblText: 상대방 친구목록이 꽉찼습니다.", Game.Screen);
        Assert.Empty(Locked(() => Game.User.Friends.ToList()));
    }

    [Fact]
    public void ACancelledOrRejectedRequestLeavesBothLists()
    {
        Game.EnterLobby(Nick("취소"));
        UserState me = Game.User, first = Seed("9001"), second = Seed("9002");
        Relate(me, "Receive", first, "Send");
        Relate(me, "Receive", second, "Send");
        Open("btnFreid");
        Game.Run("send Friend btnTap ADD", "wait 0.1");
        Game.Run(Tap("invite[1]"));
        // The invite from the ADD tab adds a "Send" row next to the two "Receive" rows; cancelling
        // it below brings the count back to 2.
        Assert.Equal(3, Locked(() => me.Friends.Count));
        Game.Run("send Friend btnTap SEND", "wait 0.1");
        Game.Run(Tap("cancel[1]"));
        Assert.DoesNotContain("Friend/SEND/Grid", Game.Screen);
        Assert.Equal(2, Locked(() => me.Friends.Count));

        Game.Run("send Friend btnTap RECEIVE", "wait 0.1");
        // Rejecting the second received request leaves only the first, both on the server and in
        // the shown list.
        Game.Run(Tap("reject[2]"));
        Assert.Contains("Friend/RECEIVE/Grid/Friend_Item(Clone)/Name: Lv" + first.Level + " " + first.Nickname, Game.Screen);
        Assert.DoesNotContain(second.Nickname, Game.Screen);
        Assert.Equal(new[] { first.Id }, Locked(() => me.Friends.Select(f => f.FriendId).ToArray()));
        // The private dicFriend field is read by reflection to check that the client's own RECEIVE
        // list also holds only the first request.
        var rows = (IDictionary)typeof(FriendSystem).GetField("dicFriend", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(UnityEngine.Object.FindObjectOfType<FriendSystem>());
        Assert.Equal(first.Id.ToString(), ((IList)rows[FriendSystem.TAP.RECEIVE]).Cast<FriendItem>().Single().friend_id);
    }

    [Fact]
    public void MailIsListedThenClaimedOneByOneOrAllAtOnce()
    {
        Game.EnterLobby(Nick("우편"));
        UserState me = Game.User;
        Open("btnPost");
        string screen = Game.Screen;
        foreach (string item in new[] { "1000골드", "50다이아", "10소환석", "마법 가루 3개", "강철 검" })
            Assert.Contains("Post_Item(Clone)/goLabel/lbItemName: " + item, screen);
        Assert.Contains("Post_Item(Clone)/goLabel/lbNickName: 운영자", screen);
        Assert.Contains("Post_Item(Clone)/goLabel/lbTime: 167시간", screen);

        Game.Run("send btnGet[1] OnClick", "wait 0.5");
        // Claiming the gold mail first adds 1000 to the starting 30,000 and leaves 4 mails.
        Assert.Contains("lbGold: 31,000", Game.Screen);
        Assert.DoesNotContain("1000골드", Game.Screen);
        Assert.Equal(new[] { 31000, 4 }, Locked(() => new[] { me.Gold, me.Mails.Count }));

        // BtnAllGet claims the other four at once: gold stays 31000, dia, summoner stones and
        // item_m_05 rise, a weapon_sword_02 is added, and no mail is left.
        Game.Run("wait 1", "send Post BtnAllGet", "wait 1");
        Assert.DoesNotContain("lbItemName", Game.Screen);
        Assert.Equal(new[] { 31000, 550, 30, 3, 0 }, Locked(() => new[] { me.Gold, me.Dia, me.Summoner, me.Count(me.Materials, "item_m_05"), me.Mails.Count }));
        Assert.Contains(Locked(() => me.Weapons.ToList()), w => w.Code == "weapon_sword_02");
    }

    /// <summary>The market row (send target) whose item name is shown as given.</summary>
    static string Row(string itemName)
    {
        // Lines are taken from the screen dump in shown order, and the match's place counts from
        // 1, so the second row gives "MarketItem(Clone)[2]". A name not shown gives index 0.
        var names = Game.Screen.Split('\n').Where(l => l.Contains("/MarketItem(Clone)/lbName: ")).ToList();
        return "MarketItem(Clone)[" + (names.FindIndex(l => l.EndsWith(": " + itemName)) + 1) + "]";
    }

    static Mail LastMail(UserState u) { return Locked(() => u.Mails.Last()); }

    [Fact]
    public void TheMarketListsOtherPlayersItemsAndABuyIsMailed()
    {
        Game.EnterLobby(Nick("손님"));
        UserState me = Game.User;
        Open("btnMarket");
        // The buy below takes 5,000 gold, so 30,000 drops to 25,000. The mail's item is the bought
        // weapon, it names the seller as sender, and the listing records the buyer's nickname.
        Assert.Contains("/MarketItem(Clone)/lbPrice: 5,000", Game.Screen);
        Game.Run("send " + Row("강철 검") + " OnClikcItemObject", "wait 0.5");
        Assert.Contains("weaponinfoPopup/MinMax_Label: 최소 15 ~  최대 21", Game.Screen);
        Game.Run("send Market OnClickBuyBtn", "wait 0.5");
        Assert.Contains("marketPopup/Infos3: [FFC445FF]5000[-][FFFFFFFF] G[-]", Game.Screen);
        Game.Run("send marketPopup OnClickPurchaseBtn", "wait 0.5");
        Assert.Contains("popup/Popup/lblText: 구매가 완료되었습니다.\\n우편함을 확인해주세요.", Game.Screen);
        Assert.Contains("lbGold: 25,000", Game.Screen);
        Assert.DoesNotContain("강철 검", Game.Screen);
        Assert.Equal(25000, Locked(() => me.Gold));
        Assert.Equal(new[] { "weapon_sword_02", "철벽수호자" }, new[] { LastMail(me).ItemCode, LastMail(me).PostUserName });
        Assert.Equal(me.Nickname, Locked(() => Game.Server.Listings.Single(l => l.ItemName == "강철 검").BuyUsername));
    }

    [Fact]
    public void BuyingNeedsGoldRoomInTheMailboxAndAnUnsoldItem()
    {
        Game.EnterLobby(Nick("빈손"));
        UserState me = Game.User;
        // Gold is lowered on the server, and Back signs in again so the client loads the new
        // amount before the market opens.
        lock (Game.Server.Sync) me.Gold = 10000;
        Back(Settings.Get("device_id"));
        Open("btnMarket");
        string[] buy = { "wait 0.5", "send Market OnClickBuyBtn", "wait 0.5", "send marketPopup OnClickPurchaseBtn", "wait 0.5" };
        Game.Run(new[] { "send " + Row("요정의 활") + " OnClikcItemObject" }.Concat(buy).ToArray());
        Assert.Contains("popup/Popup/lblText: 골드가 부족합니다", Game.Screen);

        Listing shield;
        lock (Game.Server.Sync) shield = Game.Server.NewListing(Seed("9004"), "weapon_shield_01", 2, 3, 0, 100);
        // Switching to the Add tab and back to Find reloads the list, so the new shield listing
        // appears; marking it sold only after that makes the purchase hit the server's sold check.
        Game.Run("send popup BtnOk", "wait 0.5", "send Market OnClickTap_Add", "wait 0.5", "send Market OnClickTap_Find", "wait 0.5");
        lock (Game.Server.Sync) shield.Sell = 1;
        Game.Run(new[] { "send " + Row("나무 방패") + " OnClikcItemObject" }.Concat(buy).ToArray());
        Assert.Contains("popup/Popup/lblText: 이미 판매되었거나 등록 기간이 끝난 물품입니다.", Game.Screen);

        // Mail is sent until the server count reaches 10, which triggers the full-mailbox refusal;
        // the failed buys leave gold and mail count as they were.
        lock (Game.Server.Sync) while (Game.Server.MailsOf(me).Count < 10) Game.Server.SendMail(me, new Mail { ItemCode = "item_m_01", Gold = 1 });
        Back(Settings.Get("device_id"));
        Open("btnMarket");
        Game.Run(new[] { "send " + Row("사냥꾼의 갑옷") + " OnClikcItemObject" }.Concat(buy).ToArray());
        Assert.Contains("popup/Popup/lblText: 우편함이 가득 찼습니다. 우편함 정리 후 다시 시도해주세요", Game.Screen);
        Assert.Equal(new[] { 10000, 10 }, Locked(() => new[] { me.Gold, me.Mails.Count }));
    }

    [Fact]
    public void ListingNeedsAnItemAndAPriceAndTheBuyersGoldReachesTheSellerAtEightyPercent()
    {
        Game.EnterLobby(Nick("장인"));
        string seller = Settings.Get("device_id");
        UserState me = Game.User;
        Open("btnMarket");
        // Listing with nothing picked is refused first, then listing with an item but no price.
        // The third try, with price 1000, succeeds and takes the weapon out of the seller's
        // weapons.
        Game.Run("send Market OnClickTap_Add", "wait 0.5", "send Market OnClickItemAddPage", "wait 0.5", "send marketInven OnClickAddBtn", "wait 0.5");
        Assert.Contains("popup/Popup/lblText: 판매할 아이템을 선택해주세요", Game.Screen);
        string[] pick = { "send popup BtnOk", "wait 0.5", "send InvenItem(Clone)[1] OnclickItem", "wait 0.5", "send marketInven OnClickAddBtn", "wait 0.5" };
        Game.Run(pick.Concat(new[] { "send marketPopup OnClickAddItemBtn", "wait 0.5" }).ToArray());
        Assert.Contains("popup/Popup/lblText: 가격을 입력해주세요", Game.Screen);
        Game.Run(pick.Concat(new[] { "type PriceInput 1000", "send marketPopup OnClickAddItemBtn", "wait 0.5" }).ToArray());
        Assert.Contains("popup/Popup/lblText: 낡은 검을(를) 거래소에 등록합니다.", Game.Screen);
        Assert.Contains("/MarketItem(Clone)/lbPrice: 1,000", Game.Screen);
        Listing listing = Locked(() => Game.Server.Listings.Single(l => l.SellerId == me.Id));
        Assert.Equal(new object[] { "weapon_sword_01", 1000 }, new object[] { listing.ItemCode, listing.Price });
        Assert.DoesNotContain(Locked(() => me.Weapons.ToList()), w => w.Code == "weapon_sword_01");

        Game.EnterLobby(Nick("단골"));
        string buyer = Game.User.Nickname;
        Open("btnMarket");
        Game.Run("send " + Row("낡은 검") + " OnClikcItemObject", "wait 0.5", "send Market OnClickBuyBtn", "wait 0.5", "send marketPopup OnClickPurchaseBtn", "wait 0.5");
        // The buyer pays the full 1000, so 30000 drops to 29000.
        Assert.Equal(29000, Locked(() => Game.User.Gold));

        Back(seller);
        Open("btnMarket");
        Game.Run("send Market OnClickTap_Add", "wait 0.5");
        Assert.Contains("/MarketItem(Clone)/lbTime: 판매 완료", Game.Screen);
        // Cancelling a sold listing pays the seller 800, which is 80% of the 1000 price, by mail
        // sent in the buyer's name, and removes the listing.
        Game.Run("send MarketItem(Clone) OnClickItemAddCancel", "wait 0.5");
        Assert.Contains("popup/Popup/lblText: 판매 대금 800 골드를 우편함으로 보냈습니다.", Game.Screen);
        Assert.Equal(new object[] { 800, buyer }, new object[] { LastMail(me).Gold, LastMail(me).PostUserName });
        Assert.DoesNotContain(Locked(() => Game.Server.Listings.ToList()), l => l.SellerId == me.Id);
    }

    [Fact]
    public void ACancelledOrExpiredListingIsMailedBackAndAnExpiredOneIsNotForSale()
    {
        Game.EnterLobby(Nick("노점"));
        string seller = Settings.Get("device_id");
        UserState me = Game.User;
        lock (Game.Server.Sync)
        {
            Game.Server.NewListing(me, "armor_light_01", 0, 0, 20, 700);
            // Moving ListedAt back 74 hours makes this listing expired: other players no longer
            // see it, and its seller sees the expiry label.
            Game.Server.NewListing(me, "weapon_staff_01", 5, 9, 0, 900).ListedAt -= TimeSpan.FromHours(74);
        }
        Game.EnterLobby(Nick("구경"));
        Open("btnMarket");
        Assert.Contains("lbName: 가죽 갑옷", Game.Screen);
        Assert.DoesNotContain("견습 지팡이", Game.Screen);

        Back(seller);
        Open("btnMarket");
        Game.Run("send Market OnClickTap_Add", "wait 0.5");
        Assert.Contains("/MarketItem(Clone)/lbTime: 등록기간 만료", Game.Screen);
        // Cancelling an expired listing mails the item back at once. Cancelling a live one, below,
        // asks for confirmation first.
        Game.Run("send " + Row("견습 지팡이") + " OnClickItemAddCancel", "wait 0.5");
        Assert.Contains("popup/Popup/lblText: 견습 지팡이을(를) 우편함으로 보냈습니다.", Game.Screen);
        Assert.Equal("weapon_staff_01", LastMail(me).ItemCode);
        Game.Run("send popup BtnOk", "wait 1", "send " + Row("가죽 갑옷") + " OnClickItemAddCancel", "wait 0.5");
        Assert.Contains("popup/Popup/lblText: 거래소에 등록된 물품을 취소 하시겠습니까?", Game.Screen);
        Game.Run("send popup BtnOk", "wait 0.5");
        // The 20 given to NewListing comes back as the mailed item's Defense.
        Assert.Equal(new object[] { "armor_light_01", 20f }, new object[] { LastMail(me).ItemCode, LastMail(me).Defense });
        Assert.DoesNotContain("lbName", Game.Screen);
        Assert.DoesNotContain(Locked(() => Game.Server.Listings.ToList()), l => l.SellerId == me.Id);
    }

    [Fact]
    public void PvpListsTheOtherPlayersWithAPopupAndNotices()
    {
        Game.EnterLobby(Nick("투사"));
        Game.Run("send LobbyManager GotoPvP", "wait 6");
        string screen = Game.Screen;
        // The PvP list shows other players only; the signed-in player's own nickname must not
        // appear.
        Assert.Contains("PvpScene/UserCash0: 30000", screen);
        Assert.Contains("UserPvpItem(Clone)/rank: 1", screen);
        Assert.Contains("UserPvpItem(Clone)/name: 철벽수호자", screen);
        Assert.Contains("UserPvpItem(Clone)/total: 1480", screen);
        Assert.DoesNotContain("name: " + Game.User.Nickname, screen);
        Game.Run("send UserPvpItem(Clone)[1] OnClickItem", "wait 0.5");
        Assert.Contains("userPopup/Popup/lbTitle: 유저 정보", Game.Screen);
        // Closing the user popup removes its title, and the SNS button only brings up a one-button
        // notice.
        Game.Run("send userPopup OnClikcOkBtn", "wait 0.5", "send PvpScene OnClickSNSBtn", "wait 0.5");
        Assert.DoesNotContain("lbTitle", Game.Screen);
        Assert.Contains("OneButton_Label: 아직 준비중 입니다.", Game.Screen);
    }
}
