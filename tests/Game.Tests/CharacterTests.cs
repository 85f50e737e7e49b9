/*
 * Checks how CharacterCustom builds characters from choices saved as PlayerPrefs ints. It shows
 * the pieces a choice picks and hides the others. It names each piece's texture after the piece,
 * the sex and the colour number. A later MakeCharacter on the same field replaces the earlier
 * character, and AdjustedCharacter restyles the same object in place. Up copies the summed item
 * stats into one player's fields.
 */
using UnityEngine;
using Xunit;

public class CharacterTests : World
{
	readonly GameManager gm;
	readonly CharacterCustom cc;

	public CharacterTests()
	{
		// Each test gets fresh managers, with one frame run before any choice is saved.
		gm = Scenes.Managers();
		cc = gm.GetComponent<CharacterCustom>();
		Scenes.Frame();
	}

	/// <summary>
	/// The build calls read these saved ints, so choices must be stored before MakeCharacter or
	/// AdjustedCharacter runs.
	/// </summary>
	void Choose(params (string item, int value)[] choices)
	{
		foreach ((string item, int value) in choices) PlayerPrefs.SetInt(item, value);
	}

	GameObject Piece(GameObject character, string name) { return Scenes.Child(character, name); }
	/// <summary>
	/// Asserted names join piece, sex, underscore and colour. For example, Hair 2 with ColorHair 3
	/// on a boy gives "Hair2male_3".
	/// </summary>
	string Texture(GameObject character, string name) { return Piece(character, name).GetComponent<Renderer>().material.mainTexture.name; }

	[Fact]
	public void ABoyIsDressedFromTheSavedChoices()
	{
		Choose(("isBoy", 1), ("Hair", 2), ("ColorHair", 3), ("Hat", 0), ("Racket", 0), ("Shirt", 3), ("ColorShirt", 4), ("Quan", 1), ("ColorQuan", 5), ("Eye", 1), ("ColorEye", 2));
		// The field is passed by ref, so MakeCharacter itself stores the new character in
		// Player1CurrentCharacter.
		cc.MakeCharacter(ref gm.Player1CurrentCharacter);
		GameObject boy = gm.Player1CurrentCharacter;
		Assert.Equal("BoyModel(Clone)", boy.name);
		Assert.Equal("Jump", boy.GetComponent<Animator>().state);
		Assert.True(Piece(boy, "Hair2").activeSelf);
		Assert.False(Piece(boy, "Hair").activeSelf || Piece(boy, "Hair3").activeSelf);
		Assert.Equal("Hair2male_3", Texture(boy, "Hair2"));
		Assert.False(Piece(boy, "Hat").activeSelf || Piece(boy, "Hat2").activeSelf || Piece(boy, "Hat3").activeSelf);
		Assert.False(Piece(boy, "Racket").activeSelf);
		Assert.True(Piece(boy, "Shirt2").activeSelf);
		Assert.False(Piece(boy, "Shirt").activeSelf);
		Assert.Equal("Shirt3male_4", Texture(boy, "Shirt2"));
		// Quan 1 leaves both Quan and Quan2 shown, and its colour 5 is read from the Quan3 piece.
		Assert.True(Piece(boy, "Quan").activeSelf && Piece(boy, "Quan2").activeSelf);
		Assert.Equal("Quanmale_5", Texture(boy, "Quan3"));
		Assert.Equal("Eyemale_2", Texture(boy, "Eye"));

		Choose(("Hair", 3), ("Racket", 2), ("ColorRacket", 1));
		// The boy reference still points at the live character, so the new hair and racket are
		// checked on the same object.
		cc.AdjustedCharacter(ref gm.Player1CurrentCharacter);
		Assert.True(Piece(boy, "Hair3").activeSelf);
		Assert.False(Piece(boy, "Hair2").activeSelf);
		Assert.Equal("Racket2male_1", Texture(boy, "Racket"));
	}

	[Fact]
	public void AGirlWearsOnlyTheChosenPieceAndANewCharacterReplacesTheOld()
	{
		Choose(("isBoy", 1));
		cc.MakeCharacter(ref gm.Player2CurrentCharacter);
		GameObject old = gm.Player2CurrentCharacter;
		// Only Hat 1 and Quan 3 are chosen, and TatLeft 0 keeps the tattoo hidden.
		Choose(("isBoy", 0), ("Hat", 1), ("ColorHat", 7), ("Quan", 3), ("ColorQuan", 2), ("TatLeft", 0), ("Racket", 1), ("ColorRacket", 9));
		cc.MakeCharacter(ref gm.Player2CurrentCharacter);
		Scenes.Frame();
		GameObject girl = gm.Player2CurrentCharacter;
		// The first MakeCharacter's boy has been replaced, and it reads as null once the frame
		// above has run.
		Assert.True(old == null);
		Assert.Equal("GirlModel(Clone)", girl.name);
		Assert.Equal("Hatfemale_7", Texture(girl, "Hat"));
		Assert.True(Piece(girl, "Quan3").activeSelf);
		Assert.False(Piece(girl, "Quan").activeSelf || Piece(girl, "Quan2").activeSelf);
		Assert.Equal("Quan3female_2", Texture(girl, "Quan3"));
		Assert.False(Piece(girl, "TatLeft").activeSelf);
		Assert.Equal("Racketfemale_9", Texture(girl, "Racket"));
	}

	[Fact]
	public void StatsAreSummedFromTheItemsWithoutEyeAndBodyForEitherPlayer()
	{
		Choose(("ColorHair", 10), ("ColorHat", 4), ("ColorEye", 12), ("ColorBody", 1), ("ColorRacket", 11), ("ColorShirt", 3), ("ColorQuan", 6));
		// Colours 10, 4, 12, 1, 11, 3 and 6 sum to speed 35, goal 25 and strength 15.
		cc.Up(1);
		Assert.Equal(35, gm.Player1_Speed);
		Assert.Equal(25, gm.Player1_Goal);
		Assert.Equal(15, gm.Player1_Strong);
		// Both players read the same saved keys, so player two gets the same totals, and player
		// one's values stay as set.
		cc.Up(2);
		Assert.Equal(35, gm.Player2_Speed);
		Assert.Equal(25, gm.Player2_Goal);
		Assert.Equal(15, gm.Player2_Strong);
		Assert.Equal(35, gm.Player1_Speed);
	}
}
