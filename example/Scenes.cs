/*
 * Builds the game's two scenes in code. Register stores one builder per scene index: scene 0 is a
 * single object with SplashScreenScript, and scene 1 is Game. Game creates every object through
 * Make and its helpers, then Link and Set write each script's serialized fields by reflection.
 * Link uses each value's own name as the field name, so an object, clip or sprite must be named
 * exactly like the field that holds it. Set throws when no script on the target has that field, so
 * a misnamed object stops the build.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code as the Unity editor would have saved them. Each object is
/// named after the serialized field that points at it; sprites and clips are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Short aliases for component types that are passed to Make's params list many times below.
	/// </summary>
	static readonly Type Img = typeof (Image), Anim = typeof (Animator), Sound = typeof (AudioSource);

	public static void Register ()
	{
		SceneManager.Scenes [0] = () => new GameObject ("SplashScreen").AddComponent<SplashScreenScript> ();
		SceneManager.Scenes [1] = Game;
	}

	static void Game ()
	{
		// The MainCamera tag is the one Unity's Camera.main looks for. A z of -10 puts the camera
		// in front of the world sprites at z 0.
		GameObject camera = Make (null, "Main Camera", true, typeof (Camera));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3 (0f, 0f, -10f);
		GameObject background = Make (null, "Background", true, typeof (SpriteRenderer), typeof (BackgroundImageScript));
		background.GetComponent<SpriteRenderer> ().sprite = new Sprite ("Background", 10f, 10f);
		// The clip's name doubles as the field name: Link (adm, MainMenuClip, …) sets the field
		// "MainMenuClip" on AudioManagerScript.
		AudioClip MainMenuClip = new AudioClip ("MainMenuClip");
		GameObject adm = Make (null, "ADM", true, Sound, typeof (AudioManagerScript));
		adm.tag = "ADM";
		// The clip is assigned before loop is set. In the stub, assigning a clip stops playback,
		// and isPlaying stays true for a looping source only after Play is called.
		adm.GetComponent<AudioSource> ().clip = MainMenuClip;
		adm.GetComponent<AudioSource> ().loop = true;
		Link (adm, MainMenuClip, new AudioClip ("GamePlayClip"));
		GameObject AdManager = Make (null, "AdManager", true, typeof (HeyZapScript));

		// Prefabs wait under an inactive holder and reach the game only through Instantiate.
		GameObject prefabs = Make (null, "Prefabs", false);
		GameObject RewardCoin = Make (prefabs, "RewardCoin", true, Img, Sound, typeof (RewardCoinScript));
		RewardCoin.GetComponent<Image> ().sprite = Blank ("Coin");
		// Particles is a child of RewardCoin, and RewardCoin's own field points at it. When
		// RewardCoin is cloned, Host.Copy repoints that field at the clone's own Particles.
		Link (RewardCoin, Make (RewardCoin, "Particles", false));
		GameObject LevelEndParticles = Particles (prefabs, "LevelEndParticles", 2f);
		GameObject ParticleOnCart = Particles (prefabs, "ParticleOnCart", 1f);
		GameObject Dollar = Make (prefabs, "Dollar", true, Img, Anim, Sound, typeof (DollarScript));
		Dollar.tag = "Cash";
		// One prefab is made per note value, with names Note1 through Note100; for example, note
		// 20 gives "Note20". ToArray creates them here, in this order.
		GameObject[] Dollars = new [] { 1, 5, 10, 20, 50, 100 }.Select (note => Make (prefabs, "Note" + note, true, Img, typeof (CashierMoneyScript))).ToArray ();
		foreach (GameObject note in Dollars) {
			note.tag = "CashierMoney";
		}
		// One array is shared by all four item prefabs through the Set call in the loop below.
		AudioClip[] SFX = { new AudioClip ("ItemSound1"), new AudioClip ("ItemSound2"), new AudioClip ("ItemSound3") };

		GameObject canvas = Make (null, "Canvas", true);
		GameObject MainMenuPanel = Make (canvas, "MainMenuPanel", true, typeof (MainMenuScript));
		// Of the panels, only MainMenuPanel starts active. The others stay hidden until a script
		// activates them.
		GameObject LevelSelectionPanel = Make (canvas, "LevelSelectionPanel", false, typeof (LevelSelectionScript));
		GameObject OpenAccountPanel = Make (canvas, "OpenAccountPanel", false, Sound, typeof (OpenAccountScript));
		GameObject ApplyDebitPanel = Make (canvas, "ApplyDebitPanel", false, Sound, typeof (ApplyDebitScript));
		GameObject ApplyCreditPanel = Make (canvas, "ApplyCreditPanel", false, Sound, typeof (ApplyCreditScript));
		GameObject ApplyLockerPanel = Make (canvas, "ApplyLockerPanel", false, Sound, typeof (ApplyLockerScript));
		GameObject GetMoneyLockerPanel = Make (canvas, "GetMoneyLockerPanel", false, Sound, typeof (GetMoneyLockerScript));
		GameObject PutMoneyLockerPanel = Make (canvas, "PutMoneyLockerPanel", false, Sound, typeof (PutMoneyLockerScript));
		GameObject HowToCheckPanel = Make (canvas, "HowToCheckPanel", false, Sound, typeof (HowToCheckScript));
		GameObject HowToCreditPanel = Make (canvas, "HowToCreditPanel", false, Sound, typeof (HowtoCreditScript));
		GameObject WithdrawPanel = Make (canvas, "WithdrawPanel", false, Sound, typeof (WithdrawScript));
		// FindGameObjectWithTag only returns objects that are active in the hierarchy, so these
		// tags find the panels only while they are open.
		WithdrawPanel.tag = "WithdrawPanel";
		GameObject ShoppingPanel = Make (canvas, "ShoppingPanel", false, typeof (ShoppingScript));
		ShoppingPanel.tag = "ShoppingPanel";
		// RateusPanel has no script, so it can be a value passed to Link but never a Link target.
		GameObject RateusPanel = Make (canvas, "RateusPanel", false);
		Label (RateusPanel, "Message", "Enjoying the game? Rate us!");
		GameObject ShoppingLevel = Make (null, "ShoppingLevel", false);

		// If the script's field has a component type, Set stores that component of the button
		// (such as its Image) instead of the object itself.
		Link (MainMenuPanel, LevelSelectionPanel, RateusPanel, Make (MainMenuPanel, "ButtonSound", true, Img, typeof (Button)), Make (MainMenuPanel, "ButtonMusic", true, Img, typeof (Button)),
			Blank ("MusicOn"), Blank ("MusicOff"), Blank ("SoundOn"), Blank ("SoundOff"));
		Link (LevelSelectionPanel, MainMenuPanel, OpenAccountPanel, ApplyDebitPanel, ApplyCreditPanel, WithdrawPanel, ShoppingPanel, ShoppingLevel, HowToCreditPanel, HowToCheckPanel,
			ApplyLockerPanel, GetMoneyLockerPanel, PutMoneyLockerPanel, RateusPanel, Make (LevelSelectionPanel, "Buttons", true), Label (LevelSelectionPanel, "CoinsUI"), Label (LevelSelectionPanel, "ATMPIN"));

		// Each of the four form panels gets its own CustomerName, CustomerAge and CustomerDOB
		// fields with the same names. Player's Find prefers an active object, so "type
		// CustomerName" reaches the field on the panel that is open.
		foreach (GameObject panel in new [] { OpenAccountPanel, ApplyDebitPanel, ApplyCreditPanel, ApplyLockerPanel }) {
			GameObject InputFields = Make (panel, "InputFields", true);
			Link (panel, InputFields, Make (InputFields, "CustomerName", true, typeof (InputField)), Make (InputFields, "CustomerAge", true, typeof (InputField)),
				Make (InputFields, "CustomerDOB", true, typeof (InputField)));
		}
		// Each of these eight panels gets its own CoinUI label tagged CoinUI. A tag lookup returns
		// the first active one, in creation order.
		foreach (GameObject panel in new [] { OpenAccountPanel, ApplyDebitPanel, ApplyCreditPanel, ApplyLockerPanel, GetMoneyLockerPanel, PutMoneyLockerPanel, HowToCheckPanel, HowToCreditPanel }) {
			GameObject CoinUI = Label (panel, "CoinUI");
			CoinUI.tag = "CoinUI";
			Link (panel, LevelSelectionPanel, RewardCoin, AdManager, CoinUI);
		}

		// The labels in TextData share a name with the labels under DebitCard and CreditCard. Each
		// label is linked only to its own panel's script.
		GameObject TextData = Make (OpenAccountPanel, "TextData", false);
		Link (OpenAccountPanel, TextData, Label (TextData, "TextCustomerName"), Label (TextData, "TextCustomerAge"), Label (TextData, "TextCustomerDOB"), LevelEndParticles);
		GameObject DebitCard = Make (ApplyDebitPanel, "DebitCard", false, Img);
		Link (ApplyDebitPanel, DebitCard, Label (DebitCard, "TextCustomerName"), LevelEndParticles);
		GameObject CreditCard = Make (ApplyCreditPanel, "CreditCard", false, Img);
		Link (ApplyCreditPanel, CreditCard, Label (CreditCard, "TextCustomerName"), LevelEndParticles);
		Link (ApplyLockerPanel, Label (ApplyLockerPanel, "Title", "Apply for a locker"), Make (ApplyLockerPanel, "Key", false, Img), Make (ApplyLockerPanel, "Locker", false, Img),
			Label (ApplyLockerPanel, "GotKey", "You got the key of your locker", false));

		// Each locker panel gets its own closed sprite. That instance is both the Locker image's
		// starting sprite and the value of the LockerClosedSprite field.
		foreach (GameObject panel in new [] { GetMoneyLockerPanel, PutMoneyLockerPanel }) {
			Sprite LockerClosedSprite = Blank ("LockerClosedSprite");
			GameObject Locker = Make (panel, "Locker", true, Img);
			Locker.GetComponent<Image> ().sprite = LockerClosedSprite;
			Link (panel, Locker, LockerClosedSprite, Blank ("LockerOpenSprite"), Make (panel, "Key", true, Img, Anim), Make (panel, "Money", false, Img, Anim),
				Make (panel, "GoldBag", false, Img, Anim), Make (panel, "InstHand", false, Img), LevelEndParticles);
		}

		GameObject Customer = Make (HowToCheckPanel, "Customer", true, Img, Anim);
		GameObject DollorParent = Make (HowToCheckPanel, "DollorParent", true);
		// Label with an empty text and active false gives a hidden, blank text, ready for the
		// script to fill.
		Link (HowToCheckPanel, Customer, Make (HowToCheckPanel, "Check", false, Img, Anim), Make (HowToCheckPanel, "Stamp", false, Img, Anim, Sound), Make (HowToCheckPanel, "Approved", false, Img),
			Label (HowToCheckPanel, "TextTotal", "", false), Label (HowToCheckPanel, "TextGiven", "Given: 0", false), DollorParent, Label (HowToCheckPanel, "TextInst", "Tap on the Stamp", false));
		// Set stores arrays as they are, because the conversion to a component applies only to a
		// single GameObject value. Dollars therefore goes into the field as the GameObject array.
		Set (HowToCheckPanel, "CharSprites", new [] { Blank ("Customer1"), Blank ("Customer2"), Blank ("Customer3") });
		Set (HowToCheckPanel, "CharWidth", new [] { 400, 450, 500 });
		Set (HowToCheckPanel, "CharHeight", new [] { 800, 850, 900 });
		Set (HowToCheckPanel, "cheques", new [] { Blank ("Cheque1"), Blank ("Cheque2"), Blank ("Cheque3") });
		Set (HowToCheckPanel, "Amounts", new [] { 35, 120, 276 });
		Set (HowToCheckPanel, "Dollars", Dollars);

		GameObject CardMachine = Make (HowToCreditPanel, "CardMachine", true, Img);
		GameObject CardMachineLower = Make (CardMachine, "CardMachineLower", true, Img);
		GameObject Receipt = Make (HowToCreditPanel, "Receipt", false, Img, Anim);
		Sprite PaperClipSprite = Blank ("PaperClipSprite");
		GameObject PaperClip = Make (HowToCreditPanel, "PaperClip", false, Img, Anim, Sound);
		PaperClip.GetComponent<Image> ().sprite = PaperClipSprite;
		// This panel's Stamp is a separate object from the Stamp on HowToCheckPanel. Find picks
		// whichever of them is active first.
		Link (HowToCreditPanel, CardMachine, CardMachineLower, Receipt, PaperClip, PaperClipSprite, LevelEndParticles, Make (HowToCreditPanel, "ArrowCard", true, Img),
			Make (CardMachineLower, "Card", true, Img, Anim, Sound), Label (CardMachine, "ScreenInst", "Enter last 4 digits", false), Label (CardMachine, "InputScreen"),
			Make (CardMachine, "ButtonEnter", true, Img, Anim), Make (HowToCreditPanel, "Stapler", false, Img, Anim, Sound), Make (Receipt, "StaplerPin", false, Img),
			Make (HowToCreditPanel, "Stamp", false, Img, Anim, Sound), Make (Receipt, "StampOnReceipt", false, Img));

		GameObject Card = Make (WithdrawPanel, "Card", true, Img, Anim, Sound);
		// anchoredPosition sets only x and y of localPosition. The parents sit at the origin, so
		// the card's position comes out as (-100, -277, 0).
		Card.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-100f, -277f);
		GameObject ScreenInst = Label (WithdrawPanel, "ScreenInst", "Welcome to XXXX Bank\nPlease insert your card");
		GameObject DummyKeypad = Make (WithdrawPanel, "DummyKeypad", true, Img);
		// Keypad starts hidden. The Link and Set calls below point its fields back at the withdraw
		// panel's objects.
		GameObject Keypad = Make (WithdrawPanel, "Keypad", false, Sound, typeof (PINInputScript));
		GameObject TextPIN = Label (WithdrawPanel, "TextPIN", "", false);
		GameObject ATMActions = Make (WithdrawPanel, "ATMActions", false);
		GameObject BalanceInquiryPanel = Make (WithdrawPanel, "BalanceInquiryPanel", false);
		Dollar.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-110f, -195f);
		// The two clips are made here only to be linked, and their names select the WithdrawScript
		// fields.
		Link (WithdrawPanel, Card, ScreenInst, DummyKeypad, Keypad, TextPIN, ATMActions, BalanceInquiryPanel, Label (BalanceInquiryPanel, "TextBalance"), Dollar, ShoppingPanel, ShoppingLevel,
			LevelSelectionPanel, AdManager, Make (WithdrawPanel, "InstArrowCard", true, Img), Make (WithdrawPanel, "InstArrowKeypad", false, Img), Make (WithdrawPanel, "Receipt", false, Img, Anim, Sound),
			Make (WithdrawPanel, "FastCashPanel", false), Make (WithdrawPanel, "MiniStatementPanel", false), Make (WithdrawPanel, "AnotherTransactionPanel", false),
			Make (WithdrawPanel, "ShoppingDialog", false), new AudioClip ("ButtonHit"), new AudioClip ("CountCash"));
		Link (Keypad, WithdrawPanel, DummyKeypad, ScreenInst);
		// Set is used here instead of Link because the objects' names differ from the field names:
		// TextPIN goes into PINInput, and ATMActions goes into ATMOptions.
		Set (Keypad, "PINInput", TextPIN);
		Set (Keypad, "ATMOptions", ATMActions);

		Link (ShoppingPanel, Label (ShoppingPanel, "CoinsUI"), Label (ShoppingPanel, "GoldUI"), Label (ShoppingPanel, "NoCash", "Not enough cash", false), ShoppingLevel, WithdrawPanel,
			LevelSelectionPanel, AdManager);
		// The sprite is 3 by 2 and the scale is 1, so SpriteRenderer.bounds gives a size of 3 by
		// 2.
		GameObject Cart = World (ShoppingLevel, "Cart", new Sprite ("Cart", 3f, 2f), new Vector3 (0f, -3f, 0f));
		Cart.tag = "Cart";
		// Two shelves on the first screen and two past it, reached by the camera's glide.
		foreach ((string item, int price, float x) in new [] { ("Apple", 20, -5f), ("Ball", 50, 5f), ("Teddy", 150, 22f), ("Bicycle", 400, 30f) }) {
			// The prefab is named after the item, for example "Apple". Its ParticleOnCart field
			// points outside the item's own hierarchy, so clones keep pointing at the prefab
			// itself.
			GameObject ItemToSpawn = Make (prefabs, item, true, typeof (SpriteRenderer), Sound, typeof (ItemScript));
			ItemToSpawn.tag = "SpawnedItems";
			ItemToSpawn.GetComponent<SpriteRenderer> ().sprite = new Sprite (item, 1f, 1f);
			Link (ItemToSpawn, ParticleOnCart);
			Set (ItemToSpawn, "SFX", SFX);
			Set (ItemToSpawn, "Price", price);
			// For Apple this creates "AppleShelf" at (-5, 2, 0). ShoppingLevel sits at the origin,
			// so these are also its local coordinates.
			GameObject shelf = World (ShoppingLevel, item + "Shelf", new Sprite (item + "Shelf", 2f, 2f), new Vector3 (x, 2f, 0f));
			// The script is added before the Set calls, because Set only looks in scripts that are
			// already on the object.
			shelf.AddComponent<ItemSpawnScript> ();
			Set (shelf, "ItemToSpawn", ItemToSpawn);
			Set (shelf, "Price", price);
		}
	}

	/// <summary>
	/// SetParent with false keeps the new object's local position at zero, which puts it at its
	/// parent's origin. SetActive comes last so that any refresh it triggers sees all the
	/// components.
	/// </summary>
	static GameObject Make (GameObject parent, string name, bool active, params Type[] components)
	{
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.SetParent (parent.transform, false);
		}
		foreach (Type type in components) {
			go.AddComponent (type);
		}
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// By default a Label is an active Text with an empty string.
	/// </summary>
	static GameObject Label (GameObject parent, string name, string text = "", bool active = true)
	{
		GameObject go = Make (parent, name, active, typeof (Text));
		go.GetComponent<Text> ().text = text;
		return go;
	}

	static GameObject World (GameObject parent, string name, Sprite sprite, Vector3 position)
	{
		// The position is set after parenting, and it is given in world terms.
		GameObject go = Make (parent, name, true, typeof (SpriteRenderer));
		go.GetComponent<SpriteRenderer> ().sprite = sprite;
		go.transform.position = position;
		return go;
	}

	static GameObject Particles (GameObject parent, string name, float ttl)
	{
		// Stores ttl in the ParticleScript's TTL field.
		GameObject go = Make (parent, name, true, typeof (ParticleScript));
		Set (go, "TTL", ttl);
		return go;
	}

	static Sprite Blank (string name)
	{
		// Every blank sprite is 1 by 1, and its name serves as the field name when it is linked.
		return new Sprite (name, 1f, 1f);
	}

	/// <summary>
	/// Points the fields of the object's script at the given objects, each by its own name.
	/// </summary>
	static void Link (GameObject target, params UnityEngine.Object[] values)
	{
		foreach (UnityEngine.Object value in values) {
			Set (target, value.name, value);
		}
	}

	/// <summary>
	/// Sets a serialized field of the object's script by name, as Unity's serializer does: a
	/// field of a component type gets that component of the given object.
	/// </summary>
	static void Set (GameObject target, string field, object value)
	{
		// Scripts are searched in the order they were added, and the first one with a matching
		// field gets the value. With these flags, private fields declared on a base class are not
		// found.
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour> ()) {
			FieldInfo info = script.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null) {
				// A GameObject going into a field of component type becomes that component, or
				// null if the object has none. For example, a field of type Image receives the
				// object's Image.
				if (value is GameObject go && info.FieldType != typeof (GameObject)) {
					value = go.GetComponent (info.FieldType);
				}
				info.SetValue (script, value);
				return;
			}
		}
		// Throwing here stops the build, so a misnamed object or field shows up at once.
		throw new ArgumentException (target.name + " has no field " + field);
	}
}
