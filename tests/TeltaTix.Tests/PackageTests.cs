/*
 * Drives the guide-package flows end to end against the in-process server held by the scene. Each
 * test seeds users or orders on the server, logs in through LoginForm, then calls form handlers
 * and steps the scene until the expected forms, texts or server records appear. The helpers build
 * on each other in order: OpenPackages needs the MainForm that LogIn waits for, and Buy needs the
 * package lists that OpenPackages waits for. Assertions read both the client's UI hierarchy and
 * the server's recorded requests, comments and orders, so each test checks both what was shown and
 * what was sent.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GameServer;
using TeltaTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TeltaTix.Tests
{
    public class PackageTests : SceneTest
    {
        // A registered user (on the server) logs in through LoginForm and reaches MainForm with its package lists.
        void LogIn(params Order[] orders)
        {
            // The server's lists are written while holding its Sync lock, as the later status
            // change is, so these writes don't interleave with the server handling a request.
            lock (Scene.Server.Sync)
            {
                // The stored hash is lowercase hex of the SHA-256 of the UTF-8 bytes of the same
                // password the form types below, so the login can only succeed if the client's
                // credentials match this record.
                Scene.Server.Users.Add(new User { Id = "20001", Phone = "13900002222", Username = "13900002222", Nickname = "User2222",
                    PasswordHash = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes("pw1234"))) });
                // Any orders a test passes in are seeded before the client logs in, so every later
                // request already sees them.
                Scene.Server.Orders.AddRange(orders);
            }
            var login = Form<LoginForm>();
            login.PhoneInputField.text = "13900002222";
            login.PwdInputField.text = "pw1234";
            login.LoginButtonClick();
            // Login counts as done only once MainForm is open and both package lists in GameData
            // are non-null, because the helpers below read those lists next; a false result from
            // StepUntil fails the Assert.
            Assert.True(Scene.StepUntil(() => Form<MainForm>() != null && GameEntry.GameData.needBuyNavePackage != null && GameEntry.GameData.needOwnerNavePackage != null));
        }

        /// <summary>
        /// Fills every text field of an order so that only id, owner, package and status vary; in
        /// these tests StatusFlag "0" reads as unpaid and "1" as paid.
        /// </summary>
        static Order Order(string id, string userId, string packageId, string statusFlag) => new Order { Id = id, UserId = userId, PackageId = packageId,
            StatusFlag = statusFlag, LandMarkId = "", MarketCode = "", Remark = "", TotalPrice = "0.00", DealPrice = "0.00", CreateTime = "2024-05-01 10:00:00" };

        GuidePackagesMainForm OpenPackages()
        {
            Form<MainForm>().OnClickGuidePackageBtn();
            // Waits for the form's own copies of both lists, not only for the form to open,
            // because the package items are built from them and Item would find nothing before
            // they arrive.
            Assert.True(Scene.StepUntil(() => Form<GuidePackagesMainForm>()?.needBuyNavePackage != null && Form<GuidePackagesMainForm>().needNotBuyNavePackage != null));
            return Form<GuidePackagesMainForm>();
        }

        // The package item with that id under a list (the prefab's buttons hand the item itself).
        static GameObject Item(Transform list, string id) => list.GetComponentsInChildren<Transform>(true).First(t => t.name == id).gameObject;

        /// <summary>
        /// Presses the buy handler for an item on the not-owned list, so it only works for a
        /// package whose venue is still for sale; Item's First throws when no child has that name.
        /// </summary>
        DealForm Buy(string packageId)
        {
            var shop = OpenPackages();
            shop.OnClickGetPackage(Item(shop.packageNotHaveParent, packageId));
            Assert.True(Scene.StepUntil(() => Form<DealForm>() != null));
            return Form<DealForm>();
        }

        /// <summary>
        /// Returns MessageForm's text once it is non-empty, or null if StepUntil gives up, so an
        /// Assert.Equal against it fails rather than throwing on a missing form.
        /// </summary>
        string Message() => Scene.StepUntil(() => Form<MessageForm>()?.messageText.text.Length > 0) ? Form<MessageForm>().messageText.text : null;

        [Fact]
        public void PackageListsPerVenueCommentWithFilterAndOpenTheDeal()
        {
            LogIn();
            var shop = OpenPackages();
            // Right after login the user owns nothing, so the owned list has no children.
            Assert.Equal(0, shop.packageHaveParent.childCount);
            string screen = Screen();
            Assert.Contains("\"Central Mall\"", screen);
            Assert.Contains("\"Riverside Museum\"", screen);
            Assert.DoesNotContain("Park", screen);             // a venue with only a free package is not for sale
            Assert.DoesNotContain("Museum Audio Tour", screen); // the venue's items stay folded until its toggle opens them
            var museum = shop.packageNotHaveParent.Find("4").GetComponent<Toggle>(); // after the mall and its floor 2
            museum.isOn = true;
            // The handler is called by hand after isOn is set, so the unfolding doesn't depend on
            // a listener being wired to the toggle.
            shop.OnToggleValueChange(museum);
            Assert.Contains("\"Museum Audio Tour\"", Screen());
            Assert.Contains("\"12.00\"", Screen());
            Assert.DoesNotContain("Museum Old Tour", Screen()); // off the shelf

            shop.OnClickCommendPackage(Item(shop.packageNotHaveParent, "103"));
            Scene.Step(0.2f);
            Assert.True(shop.guidePackageCommendPanel.activeSelf);
            // Type reports whether the input took the text; the word filter then masks "stupid"
            // with six asterisks, one per letter, and leaves the rest as typed.
            Assert.True(shop.inputCommond.Type("a stupid tour"));
            Assert.Equal("a ****** tour", shop.inputCommond.text);
            // The test widens the slider's range so that the value 4 is allowed; it reaches the
            // server as starLevel "4".
            shop.sliderPackageCommond.maxValue = 5;
            shop.sliderPackageCommond.value = 4;
            shop.OnClickSubmitCommend();
            Assert.True(Scene.StepUntil(() => Scene.Server.Comments.Count == 1 && Form<DialogForm>() != null));
            var fields = Scene.Server.Comments[0].Fields;
            // typeFlag "1" marks a package comment; the feedback test below sees "4" for the about
            // page and "2" for the map comment. remark carries the login phone and remark2 the
            // package id.
            Assert.Equal(("20001", "1", "4", "a ****** tour", "13900002222", "103"),
                (fields["userId"], fields["typeFlag"], fields["starLevel"], fields["commentText"], fields["remark"], fields["remark2"]));
            Assert.Equal("Thank you for your comment.", Form<DialogForm>().messageText.text);
            // Once the reply arrives, the panel closes and the input is emptied, so a second
            // comment starts blank.
            Assert.False(shop.guidePackageCommendPanel.activeSelf);
            Assert.Equal("", shop.inputCommond.text);
            Form<DialogForm>().OnConfirmButtonClick();

            shop.OnClickGetPackage(Item(shop.packageNotHaveParent, "103"));
            Assert.True(Scene.StepUntil(() => Form<DealForm>() != null));
            var deal = Form<DealForm>();
            // The deal form shows the venue, package name and price of the item that was pressed.
            Assert.Equal(("Riverside Museum", "Museum Audio Tour", "12.00"), (deal.txtMarketName.text, deal.txtPackageName.text, deal.txtPrice.text));

            // The detail form is opened directly and lists the one comment just saved. On close it
            // removes its rows, which the last check reads through the kept reference after the
            // form is gone.
            UIExtension.OpenUIForm(GameEntry.UI, UIFormId.GuidePackageDetailForm);
            Assert.True(Scene.StepUntil(() => Form<GuidePackageDetailForm>() != null));
            var detail = Form<GuidePackageDetailForm>();
            Assert.Equal(1, detail.pingjiaParent.transform.childCount);
            detail.OnClickClosePanelBtn();
            Assert.True(Scene.StepUntil(() => Form<GuidePackageDetailForm>() == null && detail.pingjiaParent.transform.childCount == 0));
        }

        [Fact]
        public void PayingCreatesAnUnpaidOrderTheStandInDeclinesAndTheVenueStaysLocked()
        {
            LogIn();
            var deal = Buy("103");
            deal.togWXPay.isOn = true;
            // With the wx option chosen, the server creates order 1001 and records one
            // unifiedOrder request. The payment still reports failure, and the order stays at
            // StatusFlag "0".
            deal.OnClickPay();
            Assert.Equal("The payment did not go through.", Message());
            Assert.Equal("1001", Scene.Server.RequestsNamed("wx/unifiedOrder").Single().Fields["orderId"]);
            Assert.Equal(("20001", "103", "0"), (Scene.Server.Orders[0].UserId, Scene.Server.Orders[0].PackageId, Scene.Server.Orders[0].StatusFlag));
            // A failed payment keeps DealForm open, so another way to pay can be tried.
            Assert.NotNull(Form<DealForm>());

            deal.togWXPay.isOn = false;
            deal.togAliPay.isOn = true;
            Scene.Step(2.5f);
            deal.OnClickPay();
            Assert.Equal("The payment did not go through.", Message());
            // Each payment attempt creates a new order, so the second one gets id 1002, and only
            // the aliapi request carries it.
            Assert.Equal("1002", Scene.Server.RequestsNamed("aliapi/appBuy").Single().Fields["orderId"]);
            Assert.All(Scene.Server.Orders, o => Assert.Equal("0", o.StatusFlag));

            // Back in the shop, the lists as the server gives them now: the venue is still not owned.
            int asked = Scene.Server.RequestsNamed("landMark/navigationPackageAll").Count;
            deal.OnClickClosePanelBtn();
            // Closing the deal fetches the full package list twice, hence asked + 2; the extra
            // half second lets the replies reach GameData before GetMarketPackage is read.
            Assert.True(Scene.StepUntil(() => Scene.Server.RequestsNamed("landMark/navigationPackageAll").Count == asked + 2));
            Scene.Step(0.5f);
            // Venue 17 is the one package 103 belongs to; with no paid order it is not owned.
            Assert.False(GameEntry.GameData.GetMarketPackage("17"));
            Assert.True(GameEntry.GameData.GetMarketPackage("18")); // a venue whose package is free
        }

        [Fact]
        public void AServerErrorOnTheOrderShowsItsTextAndClearsThePromoCode()
        {
            LogIn();
            var deal = Buy("103");
            deal.togWXPay.isOn = true;
            // The server rejects an unknown promo code with an error text, which the client shows
            // in a DialogForm. No order is created, and the code field is emptied.
            deal.txtPopCode.text = "NOSUCHCODE";
            deal.OnClickPay();
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            Assert.Equal("Invalid promo code", Form<DialogForm>().messageText.text);
            Assert.Equal("", deal.txtPopCode.text);
            Assert.Empty(Scene.Server.Orders);
            Form<DialogForm>().OnConfirmButtonClick();

            // The pay button works again after the error.
            deal.txtPopCode.text = "TRAVEL10";
            deal.OnClickPay();
            Assert.True(Scene.StepUntil(() => Scene.Server.Orders.Count == 1 && Form<MessageForm>() != null));
            Assert.Equal("TRAVEL10", Scene.Server.Orders[0].MarketCode);
        }

        [Fact]
        public void PaidOnlyWhenTestCodeSetsTheStandInToPaid()
        {
            LogIn();
            var deal = Buy("103");
            // PayAnswersOKForTests makes the SDK call report success; payAction being set shows
            // the SDK payment has started, and only then is the order marked paid.
            ComSdkApi.PayAnswersOKForTests = true;
            deal.togAliPay.isOn = true;
            deal.OnClickPay();
            Assert.True(Scene.StepUntil(() => CmSDKPageInterface.Instance.payAction != null)); // the SDK is paying
            lock (Scene.Server.Sync) Scene.Server.Orders.Single().StatusFlag = "1"; // what the payment's notice to the server would do
            // The success message appears only after the server's StatusFlag turns "1", so the
            // client's confirmation follows the server's order state.
            Assert.Equal("Paid. The guide package is yours.", Message());
            Assert.Null(Form<DealForm>());
            Assert.True(Scene.StepUntil(() => GameEntry.GameData.GetMarketPackage("17")));
            var shop = Form<GuidePackagesMainForm>();
            // Once the venue is owned, the owned list is expected to hold two children; the item
            // named 103 shows the package name in its third child.
            Assert.True(Scene.StepUntil(() => shop.packageHaveParent.childCount == 2));
            Assert.Equal("Museum Audio Tour", Item(shop.packageHaveParent, "103").transform.GetChild(2).GetComponent<Text>().text);
            // the packages on sale come in their own reply
            Assert.True(Scene.StepUntil(() => shop.packageNotHaveParent.GetComponentsInChildren<Transform>(true).All(t => t.name != "103")));
        }

        [Fact]
        public void MyOrdersSplitUnpaidAndPaidAndTheAwardIsClaimedOnce()
        {
            // Of the three seeded orders only 901 (unpaid, package 102) and 902 (paid, package
            // 103) belong to user 20001. Order 903 is another user's and must not appear, so the
            // all-orders list has two rows.
            LogIn(Order("901", "20001", "102", "0"), Order("902", "20001", "103", "1"), Order("903", "10001", "103", "1"));
            Form<MainForm>().OnClickOrderPanelBtn();
            Assert.True(Scene.StepUntil(() => Form<OrderForm>()?.allOrderParent.transform.childCount == 2));
            var orders = Form<OrderForm>();
            Transform ready = orders.readyParent.transform, already = orders.alreadyParent.transform;
            // The unpaid order goes to the ready list and the paid one to the already list, one
            // row each.
            Assert.Equal((1, 1), (ready.childCount, already.childCount));
            Assert.Equal("Mall AR Tour", ready.GetChild(0).GetChild(4).GetComponent<Text>().text);
            // The same paid order also appears as a row in the all-orders list, found there by its
            // name 902.
            Transform paid = already.GetChild(0), paidInAll = orders.allOrderParent.transform.Cast<Transform>().Single(t => t.name == "902");
            Assert.Equal(("902", "Riverside Museum", "12.00"), (paid.name, paid.GetChild(1).GetComponent<Text>().text, paid.GetChild(6).GetChild(0).GetComponent<Text>().text));
            // Before the claim, child 8 of a paid row is active and child 9 is hidden; the claim
            // swaps them.
            Assert.True(paid.GetChild(8).gameObject.activeSelf && !paid.GetChild(9).gameObject.activeSelf);

            orders.OnClickGetOrderAward(paid.gameObject);
            Assert.True(Scene.StepUntil(() => Form<DialogForm>() != null));
            Assert.Equal("Confirm that you received it?", Form<DialogForm>().messageText.text);
            Form<DialogForm>().OnConfirmButtonClick();
            // The claim is kept locally in PlayerPrefs under "payorder" plus the order id, set to
            // 1; nothing is written for the other user's order.
            Assert.Equal(1, PlayerPrefs.GetInt("payorder902"));
            Assert.False(PlayerPrefs.HasKey("payorder903"));
            // Both rows for order 902 are updated, not only the one that was pressed.
            foreach (Transform t in new[] { paid, paidInAll })
                Assert.True(!t.GetChild(8).gameObject.activeSelf && t.GetChild(9).gameObject.activeSelf);
        }

        [Fact]
        public void FeedbackReachesTheServerAndABlankOneSendsNothing()
        {
            LogIn();
            Form<MainForm>().OnClickAboutPanelBtn();
            Assert.True(Scene.StepUntil(() => Form<AboutMeterForm>() != null));
            var about = Form<AboutMeterForm>();
            // Text made only of spaces sends no request and opens no dialog.
            about.inputCommend.text = "   ";
            about.OnClickSubMitCommend();
            Scene.Step(0.5f);
            Assert.Empty(Scene.Server.RequestsNamed("userComment/save"));
            Assert.Null(Form<DialogForm>());
            about.inputCommend.text = "Great app";
            about.OnClickSubMitCommend();
            Assert.True(Scene.StepUntil(() => Scene.Server.Comments.Count == 1 && Form<DialogForm>() != null));
            // A sent feedback clears its input.
            Assert.Equal("", about.inputCommend.text);
            Form<DialogForm>().OnConfirmButtonClick();
            about.OnClickClosePanelBtn();

            // The map comment goes through its own form and the same save path, and it is thanked
            // with the same dialog text as a package comment.
            Form<MainForm>().OnClickCommendPanelBtn();
            Assert.True(Scene.StepUntil(() => Form<CommendForm>() != null));
            Form<CommendForm>().pingjiaInput.text = "Nice map";
            Form<CommendForm>().OnClickSubmitPingJia();
            Assert.True(Scene.StepUntil(() => Scene.Server.Comments.Count == 2 && Form<DialogForm>() != null));
            Assert.Equal("Thank you for your comment.", Form<DialogForm>().messageText.text);
            Assert.Equal("", Form<CommendForm>().pingjiaInput.text);
            // The two saved comments are told apart by typeFlag: "4" for the about-page feedback
            // and "2" for the map comment, both tagged with the user id and login phone.
            var sent = Scene.Server.Comments.Select(c => (c.Fields["typeFlag"], c.Fields["commentText"], c.Fields["userId"], c.Fields["remark"]));
            Assert.Equal(new[] { ("4", "Great app", "20001", "13900002222"), ("2", "Nice map", "20001", "13900002222") }, sent);
        }
    }
}
