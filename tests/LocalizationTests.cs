// Localization: the device language and hotkeys in the example's menu, the label rules, the table helpers and editor commands.
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using L = LocalizationManager.ELanguageID;

public class LocalizationTests
{
	static readonly Font PlFont = new Font();
	static readonly Texture PlPage = new Texture2D(4, 4), EnTex = new Texture2D(4, 4), PlTex = new Texture2D(4, 4);

	[Fact]
	public void DeviceLanguageAndHotkeysRetextAndRefontTheMenuLabel()
	{
		Device.Start("Polish");
		Device.Command("wait 3");
		TextMesh hint = Host.Find("HintLabel").GetComponent<TextMesh>();
		Assert.Contains("Rzuc pilka w klocek", Host.ScreenTexts());
		// With Polish as the device language, the label has Polish text and the Polish font data
		// from the start.
		Assert.Equal("POLISH font", hint.font.name);
		Assert.Same(LocalizationManager.singleton.GetFontData(L.POLISH)._TexturePage[0], hint.renderer.material.mainTexture);
		Device.Command("key Alpha2");
		Assert.Equal("Lance la balle sur un bloc", hint.text);
		// The Alpha2 hotkey switches to French, which leaves the label with no font.
		Assert.Null(hint.font);
		Assert.Equal(6f, hint.renderer.bounds.size.x, 3);
	}

	// A manager with three text rows, a texture row and a Polish font page, and the given labels.
	static LocalizationManager Table(System.Action labels)
	{
		LocalizationManager lm = null;
		ComponentTests.Scene(() => {
			lm = new GameObject("Manager").AddComponent<LocalizationManager>();
			lm._LanguagesData = new[] { new LocalizationManager.LanguageData { _LanguageID = L.POLISH, _Font = PlFont, _TexturePage = new[] { PlPage } } };
			// Columns are ID, "n", English, Polish, so GetTextID below uses 0 for the ID, 2 for
			// English and 3 for Polish.
			lm._Text = new[] { Row("ID_A", "n", "Hello world", "Witaj swiecie"), Row("ID_B", "n", "Two", "Dwa"), Row("ID_C", "n", "Three", "Trzy") };
			// Texture columns sit one lower than text columns: English at 1, Polish at 2.
			lm._TextureText = new[] { new LocalizationManager.TextureRow { _TextID = "TEX", _Columns = new[] { null, EnTex, PlTex } } };
			labels();
		});
		Host.Frame();
		return lm;
	}

	static LocalizationManager.Row Row(params string[] c) { return new LocalizationManager.Row { _Columns = c }; }

	static T Label<T>(string id, LocalizationTextCase textCase = LocalizationTextCase.None) where T : LocalizationTextMesh
	{
		// Every label starts with the text "Keep", which font-only labels keep.
		T l = Scenes.Label(id, Vector3.zero, "Keep").gameObject.AddComponent<T>();
		l._TextMesh = l.GetComponent<TextMesh>();
		l._TextID = id;
		l._TextCase = textCase;
		return l;
	}

	[Fact]
	public void LabelsReCaseRecolourAndFitTheirBoxAndLogAMissingID()
	{
		LocalizationTextMesh upper = null, lower = null, missing = null;
		LocalizationManager lm = Table(() => {
			upper = Label<LocalizationTextMesh>("ID_A", LocalizationTextCase.Upper);
			upper._OverrideColor = true;
			upper._TextColor = Color.red;
			lower = Label<LocalizationTextMesh>("ID_B", LocalizationTextCase.Lower);
			missing = Label<LocalizationTextMesh>("ID_X");
		});
		Assert.Equal("<COLOR=#FF0000>HELLO WORLD</COLOR>", upper._TextMesh.text);
		// The sizes match a box 2 wide, as wide as "Keep", with characters 0.5 wide at size 1.
		// "HELLO WORLD" is 11 × 0.5 = 5.5 wide and shrinks to 2/5.5, while "two" is 1.5 wide,
		// fits, and keeps size 1.
		Assert.Equal(2f / 5.5f, upper._TextMesh.characterSize, 4);
		Assert.Equal("two", lower._TextMesh.text);
		Assert.Equal(1f, lower._TextMesh.characterSize);
		Assert.Equal("", missing._TextMesh.text);
		// A missing ID leaves the text empty and logs an error.
		Assert.Contains(Host.Log, s => s.StartsWith("Error: ") && s.EndsWith("No Localized String ID -> ID_X"));
		lm.LoadLanguage(L.POLISH);
		Assert.Equal("<COLOR=#FF0000>WITAJ SWIECIE</COLOR>", upper._TextMesh.text);
		// "WITAJ SWIECIE" has 13 characters, 6.5 wide, so the size becomes 2/6.5.
		Assert.Equal(2f / 6.5f, upper._TextMesh.characterSize, 4);
	}

	[Fact]
	public void HiddenLabelsFitWhenShownFontLabelsKeepTheirTextAndTexturesSwap()
	{
		LocalizationTextMesh hidden = null, font = null;
		LocalizationTexture tex = null;
		LocalizationManager lm = Table(() => {
			hidden = Label<LocalizationTextMesh>("ID_A");
			font = Label<LocalizationTextMeshFont>("Font");
			tex = Scenes.Visual("Tex", Vector3.zero).AddComponent<LocalizationTexture>();
			tex._TextID = "TEX";
		});
		hidden.gameObject.SetActive(false);
		lm.LoadLanguage(L.POLISH);
		Assert.Equal("Witaj swiecie", hidden._TextMesh.text);
		// A hidden label takes its new text at once but keeps its old size. The fit to 2/6.5 waits
		// until it is shown again.
		Assert.Equal(2f / 5.5f, hidden._TextMesh.characterSize, 4);
		hidden.gameObject.SetActive(true);
		Assert.Equal(2f / 6.5f, hidden._TextMesh.characterSize, 4);
		Assert.Equal("Keep", font._TextMesh.text);
		Assert.Same(PlFont, font._TextMesh.font);
		// A font label keeps its own text and takes only the Polish font and texture page.
		Assert.Same(PlPage, font.renderer.material.mainTexture);
		Assert.Same(PlTex, tex.renderer.material.mainTexture);
		lm.LoadLanguage(L.ENGLISH);
		// Back in English, the font is cleared and the Polish page is replaced.
		Assert.Null(font._TextMesh.font);
		Assert.NotSame(PlPage, font.renderer.material.mainTexture);
		Assert.Same(EnTex, tex.renderer.material.mainTexture);
	}

	[Fact]
	public void TableHelpersReadAndEditTheRowsAndEditorCommandsInitLabels()
	{
		LocalizationTextMesh label = null;
		LocalizationManager lm = Table(() => label = Label<LocalizationTextMesh>("ID_B"));
		Assert.Equal("Witaj swiecie", lm.GetText(L.POLISH, "ID_A"));
		Assert.Equal("", lm.GetText(L.POLISH, "ID_X"));
		// A missing ID gives an empty string and logs an error naming the language.
		Assert.Contains("Error: Nie znaleziono tekstu [POLISH]->ID_X", Host.Log);
		// Finds "Dwa" in column 3 and returns column 0 of that row.
		Assert.Equal("ID_B", lm.GetTextID("Dwa", 0, 3));
		lm.SetTextToTable(L.POLISH, "ID_B", "Dwie");
		Assert.Equal("Dwie", lm.GetTextFromTable(L.POLISH, "ID_B"));
		// The Polish of the second and third rows, joined with no separator, including the edited
		// "Dwie".
		Assert.Equal("DwieTrzy", lm.GetWholeText(L.POLISH));
		// With English loaded, the texture row gives its English column.
		Assert.Same(EnTex, lm.GetTextureText("TEX"));
		Assert.Same(PlFont, lm.GetFontData(L.POLISH)._Font);
		Assert.Null(lm.GetFontDataFromTable(L.KOREAN));
		// For a language with no font data, the table lookup gives null while GetFontData throws.
		Assert.Throws<KeyNotFoundException>(() => lm.GetFontData(L.KOREAN));
		List<List<string>> rows = lm.GetLocalizationForEditor();
		// An empty list leaves the three rows as they were.
		lm.SetLocalizationFromEditor(new List<List<string>>());
		Assert.Equal(3, lm._Text.Length);
		// A one-row list replaces the table with that row.
		lm.SetLocalizationFromEditor(rows.GetRange(2, 1));
		Assert.Equal("ID_C", lm.GetTextID("Three", 0, 2));
		Assert.Single(lm._Text);
		lm.SetLocalizationFromEditor(new List<LocalizationManager.TextureRow> { new LocalizationManager.TextureRow { _TextID = "T2" } });
		Assert.Equal("T2", lm.GetLocalizationTextureForEditor()[0]._TextID);

		label._TextMesh = null;
		Host.RunContextMenu(label, "Init");
		// The Init command finds the TextMesh again after it was cleared.
		Assert.Same(label.GetComponent<TextMesh>(), label._TextMesh);
		label._TextMesh.characterSize = 0.5f;
		Host.RunContextMenu(lm, "InitBoundingBox");
		// At character size 0.5, "Two" measures 3 × 0.5 × 0.5 = 0.75 wide and 0.5 high, and
		// InitBoundingBox stores that box and size.
		Assert.Equal(new Vector3(0.75f, 0.5f, 0), label._MaxSize);
		Assert.Equal(0.5f, label._MaxCharacterSize);
	}
}
