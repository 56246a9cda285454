/*
 * Plays the ATM and shop levels by the player's own commands and checks what is shown, printed and
 * stored. Each test starts from GameTest's fresh prefs file, so the balance reads 0 and the PIN is
 * the default 1111 until a test changes them. InsertCardAndPin reaches the ATM actions menu.
 * TakeNotes empties the dispenser. Balances are read back through PlayerPrefs, and ads are counted
 * as "Ad:" lines in Output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AtmShopTests : GameTest
{
	/// <summary>
	/// Taps the first shown note and waits a second, repeating while any note is still shown, so
	/// the loop ends only once each tap-and-wait takes a note away; the closing release ends the
	/// last tap's hold.
	/// </summary>
	static void TakeNotes ()
	{
		while (Shown ("Dollar(Clone)") != null) {
			Play ("tap Dollar(Clone)", "wait 1");
		}
		Play ("release");
	}

	[Fact]
	public void AtmChecksThePinAndShowsTheBalanceOrCancels ()
	{
		// ShowKeypad right after the card tap brings up no keypad; the same call two seconds later
		// does.
		Play ("MainMenuPanel Play", "LevelSelectionPanel Withdraw", "WithdrawPanel OnCardTap", "WithdrawPanel ShowKeypad");
		Assert.Null (Shown ("Keypad"));
		Play ("wait 2", "WithdrawPanel ShowKeypad");
		// Five digits leave four stars, so the fifth is dropped and 1212 is checked as a wrong
		// PIN.
		EnterPin (1, 2, 1, 2, 1);
		Assert.Equal ("****", TextOf ("TextPIN"));
		Assert.Equal ("Incorrect PIN", TextOf ("ScreenInst"));
		// One second after the error, the prompt returns and the typed PIN is cleared.
		Player.Wait (1);
		Assert.Equal ("Enter your PIN", TextOf ("ScreenInst"));
		Assert.Equal (string.Empty, TextOf ("TextPIN"));
		Play ("Keypad Cancel");
		Assert.Null (Shown ("Keypad"));
		Assert.StartsWith ("Welcome", TextOf ("ScreenInst"));

		// The second round uses the default PIN 1111, which opens the actions menu.
		Play ("WithdrawPanel OnCardTap", "wait 2", "WithdrawPanel ShowKeypad");
		EnterPin (1, 1, 1, 1);
		Assert.NotNull (Shown ("ATMActions"));
		Play ("WithdrawPanel ShowBalance");
		// The balance is 0 because the prefs file starts empty.
		Assert.Equal ("Your current balance is\n0", TextOf ("TextBalance"));
		Play ("WithdrawPanel OnCardTap");
		Assert.NotNull (Shown ("AnotherTransactionPanel"));
		Play ("WithdrawPanel OpenLevelSelection");
		Assert.NotNull (Shown ("LevelSelectionPanel"));
		// Leaving the ATM prints exactly one ad line.
		Assert.Equal (1, Count ("Ad:"));
	}

	[Fact]
	public void FastCashGivesNotesThenReceiptCardAndShoppingOfferButOnlyOnce ()
	{
		InsertCardAndPin ();
		// Fast cash 500 dispenses five notes and adds 500 to the stored Balance.
		Play ("WithdrawPanel ShowFastCashOptions", "WithdrawPanel FastCash 500", "wait 1.5");
		Assert.Equal (5, Host.Objects.Count (go => go.name == "Dollar(Clone)"));
		Assert.Equal (500, PlayerPrefs.GetInt ("Balance"));
		// Taking a single note is not enough to bring out the receipt.
		Play ("tap Dollar(Clone)", "wait 1");
		Assert.Null (Shown ("Receipt"));
		TakeNotes ();
		Assert.Equal ("Please collect your Receipt", TextOf ("ScreenInst"));
		Play ("WithdrawPanel OnReceiptTap", "wait 0.5");
		Assert.Equal ("Please collect your Card", TextOf ("ScreenInst"));
		Play ("WithdrawPanel OnCardTap");
		Assert.NotNull (Shown ("ShoppingDialog"));

		// After declining the shop, a second transaction ending at the card gives
		// AnotherTransactionPanel and no ShoppingDialog, so the offer is made once here.
		Play ("WithdrawPanel NoShopping", "WithdrawPanel StartNewTransaction", "WithdrawPanel OnCardTap", "wait 2", "WithdrawPanel ShowKeypad");
		EnterPin (1, 1, 1, 1);
		Play ("WithdrawPanel ShowBalance", "WithdrawPanel OnCardTap");
		Assert.NotNull (Shown ("AnotherTransactionPanel"));
		Assert.Null (Shown ("ShoppingDialog"));
	}

	[Fact]
	public void MiniStatementAndPinChangeOfFourDigitsThatARestartKeeps ()
	{
		InsertCardAndPin ();
		Play ("WithdrawPanel MiniStatement");
		Assert.NotNull (Shown ("Receipt"));
		Play ("WithdrawPanel OnReceiptTap", "wait 0.5", "WithdrawPanel OnCardTap", "WithdrawPanel StartNewTransaction", "WithdrawPanel OnCardTap", "wait 2",
			"WithdrawPanel ShowKeypad");
		EnterPin (1, 1, 1, 1);
		Play ("WithdrawPanel PINChange");
		// A three-digit PIN is refused, and a second later the stored PIN is still 1111.
		EnterPin (4, 3, 2);
		Assert.Equal ("PIN should be 4 digits", TextOf ("ScreenInst"));
		Player.Wait (1);
		Assert.Equal ("1111", PlayerPrefs.GetString ("ATMPIN"));
		EnterPin (4, 3, 2, 1);
		Assert.Equal ("New PIN saved", TextOf ("ScreenInst"));
		Player.Wait (2);
		Assert.Equal ("Please collect your Card", TextOf ("ScreenInst"));

		// Restarting on the same prefs file shows the new PIN, so the change reached the file and
		// not only memory.
		Player.Start (PrefsFile);
		Play ("wait 1", "MainMenuPanel Play");
		Assert.Equal ("PIN: 4321", TextOf ("ATMPIN"));
	}

	[Fact]
	public void ShopChargesItemsDroppedInTheCartGlidesAndLeavesInPortrait ()
	{
		InsertCardAndPin ();
		Play ("WithdrawPanel ShowFastCashOptions", "WithdrawPanel FastCash 100", "wait 0.5");
		TakeNotes ();
		Play ("WithdrawPanel OnReceiptTap", "wait 0.5", "WithdrawPanel OnCardTap", "WithdrawPanel GoShopping");
		// A width of 1920 means the shop turned the screen to landscape.
		Assert.Equal (1920, Screen.width);
		Assert.Equal ("100", TextOf ("CoinsUI"));

		// The apple is dragged onto the cart and held 1.2 seconds before release. It ends parented
		// to the cart and below y = -2, and the coins drop from 100 to 80, a price of 20.
		Play ("tap AppleShelf");
		GameObject apple = Shown ("Apple(Clone)");
		Play ("drag Cart", "wait 1.2", "release");
		Assert.Equal ("Cart", apple.transform.parent.gameObject.name);
		Assert.Equal ("80", TextOf ("CoinsUI"));
		Assert.True (apple.transform.position.y < -2f);

		// A ball dropped on the apple shelf rather than the cart disappears and leaves the stored
		// balance at 80.
		Play ("tap BallShelf", "drag AppleShelf", "release");
		Assert.Null (Shown ("Ball(Clone)"));
		Assert.Equal (80, PlayerPrefs.GetInt ("Balance"));

		// The precision 0 compares whole numbers: six seconds forward puts the camera near x = 26,
		// and six back near 0.
		Play ("ShoppingPanel MoveForward true", "wait 6");
		Assert.Equal (26f, Camera.main.transform.position.x, 0);
		Play ("ShoppingPanel MoveBack true", "wait 6");
		Assert.Equal (0f, Camera.main.transform.position.x, 0);

		// Going back to the ATM restores portrait (width 1080) and removes the bought apple. By
		// this point the test has printed two ad lines in all.
		Play ("ShoppingPanel GoToATM");
		Assert.Equal (1080, Screen.width);
		Assert.DoesNotContain (apple, Host.Objects);
		Assert.NotNull (Shown ("WithdrawPanel"));
		Assert.Equal (2, Count ("Ad:"));
	}

	[Fact]
	public void ShelfThatTheBalanceDoesNotCoverShowsTheNoCashPanel ()
	{
		// The balance is set before the game is played, so the shop opens with 30.
		PlayerPrefs.SetInt ("Balance", 30);
		Play ("MainMenuPanel Play", "LevelSelectionPanel Shopping", "tap BallShelf");
		Assert.NotNull (Shown ("NoCash"));
		Assert.Null (Shown ("ShoppingLevel"));
		// With the level hidden behind NoCash, tapping the apple shelf spawns nothing, though 30
		// would cover the apple's price of 20 seen above.
		Play ("tap AppleShelf");
		Assert.DoesNotContain (Host.Objects, go => go.name == "Apple(Clone)");
	}
}
