/*
 * Plays each hub level through to its reward, checking the shown objects, texts and saved prefs
 * along the way. Many steps are timed: a Player.Wait just before and just after a threshold pins
 * down when a change happens. Most tests end by reopening the level to check that it starts over.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void OpenAccountSavesAndShowsTheFormRewardsAndReturns ()
	{
		// Answering No clears the typed name.
		Play ("MainMenuPanel Play", "LevelSelectionPanel OpenAccount", "type CustomerName Ann Lee", "OpenAccountPanel OnButtonNoHit");
		Assert.Equal (string.Empty, Shown ("CustomerName").GetComponent<InputField> ().text);
		Play ("type CustomerName Ann Lee", "type CustomerAge 9", "type CustomerDOB 1/2/2017", "OpenAccountPanel OnButtonYesHit");
		Assert.Equal ("Ann Lee", TextOf ("TextCustomerName"));
		Assert.Equal ("1/2/2017", TextOf ("TextCustomerDOB"));
		Assert.Null (Shown ("InputFields"));
		// The answer is written to the prefs file at once.
		Assert.Contains ("CustomerName=Ann Lee", File.ReadAllText (PrefsFile));
		// Two seconds in, CoinUI shows the 100 reward but no ad yet; three seconds later one ad
		// has printed and the hub shows 100 coins.
		Player.Wait (2);
		Assert.Equal ("100", TextOf ("CoinUI"));
		Assert.Equal (0, Count ("Ad:"));
		Player.Wait (3);
		Assert.Equal (1, Count ("Ad:"));
		Assert.Equal ("100", TextOf ("CoinsUI"));
		// Reopening gives an empty form and hides the filled one.
		Play ("LevelSelectionPanel OpenAccount");
		Assert.Equal (string.Empty, Shown ("CustomerName").GetComponent<InputField> ().text);
		Assert.Null (Shown ("TextData"));
	}

	[Theory]
	[InlineData ("ApplyDebit", "DebitCard")]
	[InlineData ("ApplyCredit", "CreditCard")]
	public void CardApplicationSavesTheNameShowsTheCardAndRewards (string level, string card)
	{
		// Runs once for debit and once for credit. The saved key is the card name followed by
		// CustomerName, for example DebitCardCustomerName=Bo.
		Play ("MainMenuPanel Play", "LevelSelectionPanel " + level, "type CustomerName Bo", level + "Panel OnButtonYesHit");
		Assert.NotNull (Shown (card));
		Assert.Equal ("Bo", TextOf ("TextCustomerName"));
		Assert.Contains (card + "CustomerName=Bo", File.ReadAllText (PrefsFile));
		// The reward shows by 4.9 seconds, but the hub returns only at 5.
		Player.Wait (4.9);
		Assert.Equal ("100", TextOf ("CoinUI"));
		Player.Wait (0.1);
		Assert.NotNull (Shown ("LevelSelectionPanel"));
		Assert.Equal (1, Count ("Ad:"));
		// Reopening hides the card and shows the empty fields again.
		Play ("LevelSelectionPanel " + level);
		Assert.Null (Shown (card));
		Assert.NotNull (Shown ("InputFields"));
	}

	[Fact]
	public void LockerApplicationShowsKeyAndLockerAndRewards ()
	{
		// The locker needs no typed details, and answering Yes shows the key and locker and hides
		// the title.
		Play ("MainMenuPanel Play", "LevelSelectionPanel ApplyLocker", "ApplyLockerPanel OnButtonYesHit");
		Assert.NotNull (Shown ("Key"));
		Assert.NotNull (Shown ("Locker"));
		Assert.NotNull (Shown ("GotKey"));
		Assert.Null (Shown ("Title"));
		Player.Wait (5);
		Assert.Equal ("100", TextOf ("CoinsUI"));
		Assert.Equal (1, Count ("Ad:"));
	}

	[Theory]
	[InlineData ("GetMoneyLocker", "OnTapGold", "OnTapMoney")]
	[InlineData ("PutMoneyLocker", "OnTapMoney", "OnTapGold")]
	public void KeyOpensTheLockerAndBothMoneyAndGoldFinish (string level, string first, string second)
	{
		// The order differs between the two cases: the GetMoney case taps gold first and the
		// PutMoney case money first. Tapping the key, going back and reopening shows the key again
		// after 2.5 seconds.
		Play ("MainMenuPanel Play", "LevelSelectionPanel " + level, level + "Panel OnTapKey", level + "Panel GoBack", "LevelSelectionPanel " + level, "wait 2.5");
		Assert.NotNull (Shown ("Key"));
		Play (level + "Panel OnTapKey");
		// The money appears between 2.4 and 2.5 seconds after the key tap, with the locker showing
		// its open sprite.
		Player.Wait (2.4);
		Assert.Null (Shown ("Money"));
		Player.Wait (0.1);
		Assert.NotNull (Shown ("Money"));
		Assert.Equal ("LockerOpenSprite", Sprite ("Locker"));
		// One tap of the first item alone shows no particles. They appear after two taps of the
		// second item.
		Play (level + "Panel " + first);
		Assert.Null (Shown ("LevelEndParticles(Clone)"));
		Play (level + "Panel " + second, level + "Panel " + second);
		Assert.NotNull (Shown ("LevelEndParticles(Clone)"));
		Player.Wait (5);
		Assert.Equal ("100", TextOf ("CoinsUI"));
		// Reopening closes the locker and shows the key again.
		Play ("LevelSelectionPanel " + level);
		Assert.Equal ("LockerClosedSprite", Sprite ("Locker"));
		Assert.NotNull (Shown ("Key"));
	}

	[Fact]
	public void ChequeIsStampedAndPaidExactlyThenANewCustomerComes ()
	{
		Play ("MainMenuPanel Play", "LevelSelectionPanel HowToCheck");
		// The cheque has not appeared 2.9 seconds in.
		Player.Wait (2.9);
		Assert.Null (Shown ("Check"));
		// TextGiven later equals the full total, so the 1 tapped before stamping is not counted.
		Play ("HowToCheckPanel OnTapCash 1", "wait 0.1", "HowToCheckPanel StampOnCheck", "wait 3");
		Assert.NotNull (Shown ("Approved"));
		int left = int.Parse (TextOf ("TextTotal").Substring ("Total: ".Length));
		int total = left;
		// Pays greedily by note, and after each note an extra 100 must leave the total unchanged,
		// so overpaying is refused. For a total of 87: 100 fits none (87), 50 once (37), 20 once
		// (17), 10 once (7), 5 once (2), 1 twice (0).
		foreach (int note in new [] { 100, 50, 20, 10, 5, 1 }) {
			for (; left >= note; left -= note) {
				Play ("HowToCheckPanel OnTapCash " + note);
			}
			Play ("HowToCheckPanel OnTapCash 100");
			Assert.Equal ("Total: " + left, TextOf ("TextTotal"));
		}
		Assert.Equal ("Given: " + total, TextOf ("TextGiven"));
		Assert.NotNull (Shown ("Note20(Clone)"));
		// The timeline runs as follows. The note is gone after 2 s. After 3 more, the reward shows
		// and the cheque is gone. After 2 more, the texts are hidden and the customer has no
		// animation state. After a final 3, a new cheque comes.
		Player.Wait (2);
		Assert.Null (Shown ("Note20(Clone)"));
		Player.Wait (3);
		Assert.Equal ("100", TextOf ("CoinUI"));
		Assert.Null (Shown ("Check"));
		Player.Wait (2);
		Assert.Null (Shown ("TextGiven"));
		Assert.Null (Shown ("Customer").GetComponent<Animator> ().State);
		Player.Wait (3);
		Assert.NotNull (Shown ("Check"));
	}

	[Fact]
	public void CardPaymentTakesDigitsAmountThenStapleStampAndClip ()
	{
		Play ("MainMenuPanel Play", "LevelSelectionPanel HowToCredit", "HowToCreditPanel OnCardTap");
		// Four card digits and Enter move to the amount step; typing 4 then 2 shows "$ 42.0".
		foreach (int digit in new [] { 5, 4, 2, 1 }) {
			Play ("HowToCreditPanel AddDigit " + digit);
		}
		Play ("HowToCreditPanel Enter", "HowToCreditPanel AddDigit 4", "HowToCreditPanel AddDigit 2");
		Assert.Equal ("Enter bill amount", TextOf ("ScreenInst"));
		Assert.Equal ("$ 42.0", TextOf ("InputScreen"));
		// After stapling, the receipt sits under CardMachine with a pin shown.
		Play ("HowToCreditPanel Enter", "wait 1", "HowToCreditPanel OnTapStapler", "wait 3");
		Assert.Equal ("CardMachine", Shown ("Receipt").transform.parent.gameObject.name);
		Assert.NotNull (Shown ("StaplerPin"));
		// A repeated Enter and staple do not play the stapler sound.
		Play ("HowToCreditPanel Enter", "HowToCreditPanel OnTapStapler");
		Assert.False (Shown ("Stapler").GetComponent<AudioSource> ().isPlaying);
		Play ("HowToCreditPanel OnTapStamp", "wait 3");
		Assert.NotNull (Shown ("StampOnReceipt"));
		Play ("HowToCreditPanel OnClipTap", "wait 3");
		Assert.Equal ("ReceiptOff", Shown ("Receipt").GetComponent<Animator> ().State);
		Player.Wait (5);
		Assert.Equal ("100", TextOf ("CoinsUI"));
		Assert.Equal (1, Count ("Ad:"));
		// Reopening removes the receipt and puts the card back under CardMachineLower.
		Play ("LevelSelectionPanel HowToCredit");
		Assert.Null (Shown ("Receipt"));
		Assert.Equal ("CardMachineLower", Shown ("Card").transform.parent.gameObject.name);
	}

	[Fact]
	public void CardPaymentIgnoresDigitsBeforeTheCardPastFourWrongDigitsAndAnEmptyAmount ()
	{
		// A digit typed before the card tap is ignored.
		Play ("MainMenuPanel Play", "LevelSelectionPanel HowToCredit", "HowToCreditPanel AddDigit 5", "HowToCreditPanel OnCardTap");
		Assert.Equal (string.Empty, TextOf ("InputScreen"));
		// A fifth digit is dropped, leaving 1234.
		foreach (int digit in new [] { 1, 2, 3, 4, 5 }) {
			Play ("HowToCreditPanel AddDigit " + digit);
		}
		Assert.Equal ("1234", TextOf ("InputScreen"));
		// Enter with one digit keeps the entry at "5", so the step does not advance.
		Play ("HowToCreditPanel Clear", "HowToCreditPanel AddDigit 5", "HowToCreditPanel Enter");
		Assert.Equal ("5", TextOf ("InputScreen"));
		foreach (int digit in new [] { 4, 2, 1 }) {
			Play ("HowToCreditPanel AddDigit " + digit);
		}
		// After reopening, Enter with nothing typed keeps asking for the last four digits.
		Play ("HowToCreditPanel GoBack", "LevelSelectionPanel HowToCredit", "HowToCreditPanel OnCardTap", "HowToCreditPanel Enter");
		Assert.Equal ("Enter last 4 digits", TextOf ("ScreenInst"));
		foreach (int digit in new [] { 5, 4, 2, 1 }) {
			Play ("HowToCreditPanel AddDigit " + digit);
		}
		// Enter with an empty amount brings no receipt.
		Play ("HowToCreditPanel Enter", "HowToCreditPanel Enter");
		Assert.Null (Shown ("Receipt"));
		// In the amount step, Clear resets the screen to "$ 0.0" rather than to empty.
		Play ("HowToCreditPanel AddDigit 7", "HowToCreditPanel Clear");
		Assert.Equal ("$ 0.0", TextOf ("InputScreen"));
	}
}
