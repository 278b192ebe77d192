/*
 * Assembles the whole console in code: the manager components first, then each screen with its
 * prefabs, with every field and listener wired by hand before one activation at the end. Build
 * first calls Engine.Reset and points Application.persistentDataPath at the caller's folder. The
 * prefabs hang under an inactive Prefabs node, so they stay inactive and serve only as originals
 * for the controllers to copy. The small helpers each create one named child and return the
 * component the caller wires next. Components are handed one another directly, so a controller
 * used by several screens is built before the screens that take it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the console's scene in code, as the Unity scene holds it: every component on its object,
/// the fields the code reads, the prefabs and the UI events. It is built under an inactive root and
/// then activated, so every Awake runs before any Start, DataSavedManager's first.
/// </summary>
public class SceneBuilder
{
	/// <summary>
	/// Returns the root named Scene, already active. dataFolder goes only to
	/// Application.persistentDataPath, and dmxAddress and dmxPort go only to the sock component's
	/// ip and port.
	/// </summary>
	public static GameObject Build(string dataFolder, string dmxAddress, int dmxPort)
	{
		Engine.Reset();
		// Set before anything is added, so any Awake that reads persistentDataPath already sees
		// dataFolder.
		Application.persistentDataPath = dataFolder;

		GameObject root = new GameObject("Scene");
		// Nodes made below with active true are still inactive in the hierarchy until the root is
		// activated, so nothing wakes while fields are half wired.
		root.SetActive(false);

		// Components that others reach through a static instance, awake before their first call.
		GameObject managers = Node("Managers", root);
		DataSavedManager dataSavedManager = managers.AddComponent<DataSavedManager>();
		// The fast on/off test expects 512 rows, one per channel, so this value decides the length
		// of that list.
		dataSavedManager.maxChannels = 512;
		// Groups and cues are listed fifty to a page: with 51 saved, the paging tests expect 50
		// rows and a second page button labelled 51.
		dataSavedManager.maxGroupCuesListingInSheet = 50;
		managers.AddComponent<CurrentStatusData>();
		SlidersController slidersController = managers.AddComponent<SlidersController>();
		slidersController.typeCommunication = Type_Communication.wifi;
		KeyboardController keyboardController = managers.AddComponent<KeyboardController>();
		AudioSystem audioSystem = managers.AddComponent<AudioSystem>();
		// The AudioSource goes on the same Managers object as AudioSystem.
		audioSystem.audioSource = managers.AddComponent<AudioSource>();
		// Blank placeholders for the tap, delete and save sounds.
		audioSystem.clips = new AudioClip[] { AudioClip.Create("tap", 1, 1, 44100, false), AudioClip.Create("delete", 1, 1, 44100, false), AudioClip.Create("save", 1, 1, 44100, false) };
		sock dmx = managers.AddComponent<sock>();
		// The address and port are set here, before the component wakes with the root.
		dmx.ip = dmxAddress;
		dmx.port = dmxPort;
		managers.AddComponent<CuesAndGroupsImporterExporter>();

		// Inactive, so everything made under it stays inactive even after the root is activated.
		// The rows, faders and buttons here are only originals that the controllers' pf fields
		// point at.
		GameObject prefabs = Node("Prefabs", root, false);

		// Show list
		GameObject showsScreen = Node("Shows", root);
		ShowsHandler showsHandler = showsScreen.AddComponent<ShowsHandler>();
		showsHandler.tfContainer = Node("List", showsScreen).transform;
		// The new-name popup starts hidden. Its input field is made under it, so that field is
		// hidden with it.
		showsHandler.popupNewName = Node("NewName", showsScreen, false);
		showsHandler.textNewShow = Part<InputField>("Name", showsHandler.popupNewName);
		showsHandler.keyboardController = keyboardController;
		GameObject showRow = Node("Show", prefabs);
		showItemHandler showItem = showRow.AddComponent<showItemHandler>();
		// The show row's Name label is assigned to the handler's own name field, which takes a
		// Text.
		showItem.name = Label("Name", showRow);
		showsHandler.pfShows = showRow;

		// Modal window
		GameObject modal = Node("Modal", root, false);
		ModalWindow modalWindow = modal.AddComponent<ModalWindow>();
		modalWindow.textToShow = Label("Text", modal);
		// The modal keeps the objects of its two button sets rather than the Buttons themselves.
		modalWindow.goOk = Part<Button>("Ok", modal).gameObject;
		modalWindow.goOkCancel = Part<Button>("OkCancel", modal).gameObject;

		// File browser: the object tagged FileBrowser hides the panel two levels above it.
		GameObject fileBrowserPanel = Node("FileBrowser", root, false);
		GameObject frame = Node("Frame", fileBrowserPanel);
		Text directory = Label("Directory", frame);
		GameObject files = Node("Files", frame);
		// The tag goes on Files, two levels below the FileBrowser panel (Files, then Frame, then
		// FileBrowser).
		files.tag = "FileBrowser";
		FileBrowserMELROVO fileBrowser = files.AddComponent<FileBrowserMELROVO>();
		fileBrowser.directory = directory;
		fileBrowser.rect_Transform_go = files.GetComponent<RectTransform>();
		// The width of 500 and the file button's width of 100 set below agree with the five files
		// a row the browser test expects. That test finds the height rewritten to 100 once seven
		// files are listed.
		fileBrowser.rect_Transform_go.sizeDelta = new Vector2(500, 400);
		GameObject fileButton = Node("File", prefabs);
		fileButton.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 40);
		// The File prefab carries both the Button the browser copies and the FileObject that holds
		// its icon, label and RectTransform.
		fileBrowser.bt_file_pf = fileButton.AddComponent<Button>();
		FileObject fileObject = fileButton.AddComponent<FileObject>();
		fileObject.icon = Part<Image>("Icon", fileButton);
		fileObject.name = Label("Name", fileButton);
		fileObject.rect_Transform = fileButton.GetComponent<RectTransform>();

		// Console
		GameObject console = Node("Console", root, false);
		// The console starts hidden. The shows handler is given the console and the shows screen,
		// and the back button below gets the same two in the opposite roles.
		showsHandler.mainScreenToShowOnLoad = console;
		showsHandler.loadShowsScreenToHide = showsScreen;
		BackButtonConfirmation backButton = console.AddComponent<BackButtonConfirmation>();
		backButton.goToDisableOnSuccess = console;
		backButton.goToEnableOnSuccess = showsScreen;
		// The back button goes through this modal: the tests confirm it with the modal's
		// OkButtonPressed.
		backButton.modalWindow = modalWindow;

		// Faders
		GameObject faders = Node("Faders", console);
		slidersController.SlidersScrollRect = faders.AddComponent<ScrollRect>();
		slidersController.tfContainer = Node("List", faders).transform;
		GameObject fader = Node("Fader", prefabs);
		SliderItemController sliderItem = fader.AddComponent<SliderItemController>();
		sliderItem.indexLabel = Label("Channel", fader);
		// Channel faders run from 0 to 255 in whole steps.
		sliderItem.slider = Range("Slider", fader, 0, 255, true);
		// The listener is wired on the prefab. A copied fader gets the event copied with its
		// target mapped to the copy's own SliderItemController.
		sliderItem.slider.onValueChanged.AddListener(sliderItem.OnValueChange);
		SliderPorcent percent = Node("Percent", fader).AddComponent<SliderPorcent>();
		// The percent display reads this fader's slider and writes into a Text on its own object.
		percent.sl = sliderItem.slider;
		percent.porcent = percent.gameObject.AddComponent<Text>();
		slidersController.pfSlider = fader;
		GameObject quickSet = Node("QuickSet", console);
		slidersController.channelInputField = Part<InputField>("Channel", quickSet);
		// The quick-set pair is a channel field and a second 0 to 255 whole-number level slider,
		// both on the live console rather than the prefab.
		slidersController.channelValueSlider = Range("Level", quickSet, 0, 255, true);

		// View range popup
		GameObject range = Node("Range", console, false);
		BackButtonChannelLimitsCheckAndSave rangeBack = range.AddComponent<BackButtonChannelLimitsCheckAndSave>();
		// Bottom and Top each get their own NumericInputRange, wired to the same
		// SlidersController.
		rangeBack.bottomChannel = RangeField("Bottom", range, slidersController);
		rangeBack.topChannel = RangeField("Top", range, slidersController);
		// DataSavedManager is handed the very same two fields, so it and the range popup read one
		// pair of inputs.
		dataSavedManager.inputFieldMaxViewChannelsBottom = rangeBack.bottomChannel;
		dataSavedManager.inputFieldMaxViewChannelsTop = rangeBack.topChannel;

		// The row of the group, cue and program lists, and the page button
		GameObject row = Node("Row", prefabs);
		// This one Row prefab serves the group list, the cue list and both crossfade lists.
		ConfigurationIndexController rowController = row.AddComponent<ConfigurationIndexController>();
		rowController.imageBackground = row.AddComponent<Image>();
		rowController.textName = Label("Name", row);
		rowController.buttonLoad = Part<Button>("Load", row).gameObject;
		rowController.buttonAddToCrossfader = Part<Button>("AddToCrossfade", row).gameObject;
		// Hidden on the prefab, so every copied row starts without it. The tests call
		// ShowCUESAddToCrossfadeIcon before using it.
		rowController.buttonAddToCrossfader.SetActive(false);
		rowController.buttonRemove = Part<Button>("Delete", row).gameObject;
		rowController.buttonRename = Part<Button>("Rename", row).gameObject;
		// A bare node with no components, used by the crossfade controller as pfCuesEmpty.
		GameObject emptyRow = Node("Empty", prefabs);
		GameObject pageButton = Node("Page", prefabs);
		ListRangeController page = pageButton.AddComponent<ListRangeController>();
		// Page buttons show their label in this Text. The paging tests read labels 1 and 51.
		page.text = Label("Text", pageButton);

		// Submasters, built before the lists that hand them groups and cues
		GameObject submasters = Node("Submasters", console, false);
		SubmasterChannelConfig submasterConfig = submasters.AddComponent<SubmasterChannelConfig>();
		submasterConfig.numSubmasters = 6;
		// The count is read back from the field, so the six arrays and the loop all follow
		// numSubmasters.
		int submasterCount = submasterConfig.numSubmasters;
		submasterConfig.sliders = new Slider[submasterCount];
		submasterConfig.buttonsMaxIcons = new GameObject[submasterCount];
		submasterConfig.buttonsAddIcons = new GameObject[submasterCount];
		submasterConfig.buttonsMinusIcons = new GameObject[submasterCount];
		submasterConfig.buttonsKeepIcons = new GameObject[submasterCount];
		submasterConfig.buttonsSingleIcons = new GameObject[submasterCount];
		submasterConfig.buttonsMultiIcons = new GameObject[submasterCount];
		// For i = 0 the child is Submaster1, and so on up to Submaster6. Each submaster gets its
		// own slider and six icons at index i of the matching arrays.
		for (int i = 0; i < submasterCount; i++)
		{
			GameObject submaster = Node("Submaster" + (i + 1), submasters);
			// Submaster levels run from 0 to 1 with no whole-number steps.
			submasterConfig.sliders[i] = Range("Slider", submaster, 0, 1, false);
			// Of the mix icons only Max starts active, and of the button-mode icons only KeepOn,
			// so every submaster first shows those two.
			submasterConfig.buttonsMaxIcons[i] = Node("Max", submaster);
			submasterConfig.buttonsAddIcons[i] = Node("Add", submaster, false);
			submasterConfig.buttonsMinusIcons[i] = Node("Minus", submaster, false);
			submasterConfig.buttonsKeepIcons[i] = Node("KeepOn", submaster);
			submasterConfig.buttonsSingleIcons[i] = Node("SingleHit", submaster, false);
			submasterConfig.buttonsMultiIcons[i] = Node("MultiHit", submaster, false);
		}
		// Plain curves: keep on holds full, single hit falls over a second, multi hit flashes.
		submasterConfig.buttonCurveEffects = new AnimationCurve[] {
			new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1)),
			new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0)),
			new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.1f, 0), new Keyframe(0.2f, 1), new Keyframe(0.3f, 0), new Keyframe(0.4f, 1), new Keyframe(0.5f, 0), new Keyframe(0.6f, 1))
		};
		// A separate curve object from the array's falling entry, though it has the same two keys.
		submasterConfig.OneHitCurveDown = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		submasterConfig.popUpMasterIndexSelection = Node("Choose", submasters, false);
		GameObject submasterPopup = Node("Config", submasters, false);
		submasterConfig.popUpMasterConfiguration = submasterPopup;
		// The same blocker object is handed to the popup controller below, so both show and hide
		// one panel.
		submasterConfig.panelDisableAll = Node("Blocker", submasters, false);
		PopUpSubmasterConfigController popup = submasterPopup.AddComponent<PopUpSubmasterConfigController>();
		submasterConfig.popUpSubmasterConfigController = popup;
		popup.submasterChannelConfig = submasterConfig;
		popup.panelPopupSubmasterConfig = submasterPopup;
		popup.panelDisableAll = submasterConfig.panelDisableAll;
		// Index 0 is the Group icon and index 1 the Cue icon.
		popup.typeDataIcons = new GameObject[] { Node("Group", submasterPopup), Node("Cue", submasterPopup) };
		popup.name = Label("Name", submasterPopup);
		GameObject mix = Node("Mix", submasterPopup);
		// Choice puts Max, Add and Minus in this group, so that, as with Unity toggle groups,
		// turning one on turns the others off.
		popup.toggleGroupMix = mix.AddComponent<ToggleGroup>();
		popup.buttonMax = Choice("Max", popup.toggleGroupMix);
		popup.buttonAdd = Choice("Add", popup.toggleGroupMix);
		popup.buttonMinus = Choice("Minus", popup.toggleGroupMix);
		GameObject buttonMode = Node("Button", submasterPopup);
		// A second, separate group, so the button mode is chosen independently of the mix.
		popup.toggleGroupButton = buttonMode.AddComponent<ToggleGroup>();
		popup.buttonPressed = Choice("KeepOn", popup.toggleGroupButton);
		popup.buttonInstantaneous = Choice("SingleHit", popup.toggleGroupButton);
		popup.buttonFastFire = Choice("MultiHit", popup.toggleGroupButton);

		// Groups
		GameObject groups = Node("Groups", console);
		ConfigurationsController configurations = groups.AddComponent<ConfigurationsController>();
		configurations.GroupsScrollRect = groups.AddComponent<ScrollRect>();
		configurations.tfContainer = Node("List", groups).transform;
		// The page buttons go under this hidden Pages panel, in its own List. The tests click
		// Console/Groups/Pages/List/1 to reach the second page.
		configurations.panelShowHideSubsets = Node("Pages", groups, false);
		configurations.tfContainerGroups = Node("List", configurations.panelShowHideSubsets).transform;
		configurations.buttonSaveGroup = Part<Button>("Save", groups).gameObject;
		configurations.pfConfigs = row;
		configurations.pfConfigsGroups = pageButton;
		configurations.slidersController = slidersController;
		// The same SlidersController and submaster config are shared with the cue list below.
		configurations.submasterChannelConfig = submasterConfig;

		// Cues
		GameObject cues = Node("Cues", console);
		CuesController cuesController = cues.AddComponent<CuesController>();
		cuesController.CUESScrollRect = cues.AddComponent<ScrollRect>();
		cuesController.tfContainer = Node("List", cues).transform;
		cuesController.panelShowHideSubsets = Node("Pages", cues, false);
		cuesController.tfContainerGroups = Node("List", cuesController.panelShowHideSubsets).transform;
		cuesController.buttonSaveCue = Part<Button>("Save", cues).gameObject;
		// AddAll starts hidden and gets its Button only after it is created.
		cuesController.buttonAddAllCuesToCrossfade = Node("AddAll", cues, false);
		cuesController.buttonAddAllCuesToCrossfade.AddComponent<Button>();
		cuesController.pfConfigs = row;
		cuesController.pfConfigsGroups = pageButton;
		cuesController.slidersController = slidersController;
		cuesController.submasterChannelConfig = submasterConfig;

		// Crossfade programs
		GameObject crossfade = Node("Crossfade", console, false);
		CrossfadeEventsController crossfadeController = crossfade.AddComponent<CrossfadeEventsController>();
		GameObject programs = Node("Programs", crossfade);
		crossfadeController.CrossfadeScrollRect = programs.AddComponent<ScrollRect>();
		// Program rows go straight under Programs and Program, with no List child, which is why
		// the tests count the children of Console/Crossfade/Program.
		crossfadeController.tfContainer = programs.transform;
		GameObject program = Node("Program", crossfade);
		crossfadeController.CrossfadeProgramScrollRect = program.AddComponent<ScrollRect>();
		crossfadeController.tfContainerCues = program.transform;
		crossfadeController.tfContainer3Cues = Node("Playing", crossfade).transform;
		crossfadeController.sliderCrossfadeProgram = Range("Slider", crossfade, 0, 1, false);
		// Wired on the live crossfade slider, which runs from 0 to 1.
		crossfadeController.sliderCrossfadeProgram.onValueChanged.AddListener(crossfadeController.CrossfadeSliderValueChanged);
		crossfadeController.currentCue = Label("CurrentCue", crossfade);
		crossfadeController.nextCue = Label("NextCue", crossfade);
		crossfadeController.back = Part<Button>("Back", crossfade);
		// Index 0 is TowardsEnd and index 1 TowardsStart, and both start hidden.
		crossfadeController.crossfadeDirectionIcons = new GameObject[] { Node("TowardsEnd", crossfade, false), Node("TowardsStart", crossfade, false) };
		// Grey, green and blue, in the order previous, current, next that the field's name gives.
		crossfadeController.previousCurrentNextBGColors = new Color[] { new Color(0.5f, 0.5f, 0.5f), new Color(0, 1, 0), new Color(0, 0.5f, 1) };
		crossfadeController.previousCurrentNextTxtColors = new Color[] { Color.white, Color.white, Color.white };
		crossfadeController.pfConfigs = row;
		crossfadeController.pfCues = row;
		// Cue rows use the full Row prefab, while the empty slot uses the bare Empty node.
		crossfadeController.pfCuesEmpty = emptyRow;
		crossfadeController.slidersController = slidersController;
		// Cues learn the crossfade controller here. The tests show that on the crossfade screen a
		// cue's show button appends it to the program.
		cuesController.crossfadeEventsController = crossfadeController;

		showsHandler.configurationsController = configurations;
		showsHandler.cuesController = cuesController;
		// Done only here, after all three controllers exist.
		showsHandler.crossfadeEventsController = crossfadeController;

		// Fast on/off list
		GameObject fastOnOff = Node("FastOnOff", console, false);
		FastChannelOnOffController fastController = fastOnOff.AddComponent<FastChannelOnOffController>();
		fastController.scrollRect = fastOnOff.AddComponent<ScrollRect>();
		fastController.tfContainer = Node("List", fastOnOff).transform;
		fastController.slidersController = slidersController;
		GameObject onOffRow = Node("Channel", prefabs);
		FastChannelOnOff onOff = onOffRow.AddComponent<FastChannelOnOff>();
		onOff.imageStatus = onOffRow.AddComponent<Image>();
		onOff.indexText = Label("Index", onOffRow);
		onOff.toggle = Part<Toggle>("Toggle", onOffRow);
		// Wired on the prefab, so each copied row's toggle calls its own FastChannelOnOff.
		onOff.toggle.onValueChanged.AddListener(onOff.NewChange);
		onOff.color0 = new Color(0.2f, 0.2f, 0.2f);
		onOff.colorMiddle = new Color(1, 0.5f, 0);
		// With channels of 0 to 1 these give the hex the tests read: 0.2 × 255 = 51 is #333333 at
		// zero, (1, 0.5, 0) shows as #FF8000 in between, and yellow #FFFF00 at 255.
		onOff.color255 = new Color(1, 1, 0);
		fastController.pfFastOnOffButton = onOffRow;

		// Channel test
		GameObject channelTest = Node("ChannelTest", console);
		NextPreviousTestController tester = channelTest.AddComponent<NextPreviousTestController>();
		// The step panel and the blocker start hidden, while the ChannelTest node itself is
		// active.
		tester.goPanelNextPreviousTestController = Node("Panel", channelTest, false);
		tester.textCurrentIndex = Label("Channel", tester.goPanelNextPreviousTestController);
		tester.buttonPrevious = Part<Button>("Previous", tester.goPanelNextPreviousTestController);
		tester.buttonNext = Part<Button>("Next", tester.goPanelNextPreviousTestController);
		tester.buttonExit = Part<Button>("Exit", tester.goPanelNextPreviousTestController);
		tester.goDisableAllEvents = Node("Blocker", channelTest, false);
		tester.slidersController = slidersController;
		// One second per step: the channel test waits 1 s before checking a lit channel, and after
		// half a step it sees both neighbours at in-between levels.
		tester.secondsToCompleteCrossfade = 1;

		// Console file import and export
		ImportFilesHandler importer = Node("Import", console).AddComponent<ImportFilesHandler>();
		importer.fileBrowser = fileBrowser;
		// Its container is the Import node's own transform.
		importer.tfContainer = importer.transform;
		importer.mainScreenToShowOnLoad = console;
		// The importer is given the same console and shows-screen pair as the shows handler.
		importer.loadShowsScreenToHide = showsScreen;
		importer.modalWindow = modalWindow;
		importer.configurationsController = configurations;
		importer.cuesController = cuesController;
		importer.crossfadeEventsController = crossfadeController;
		ExportFilesHandler exporter = Node("Export", console).AddComponent<ExportFilesHandler>();
		exporter.modalWindow = modalWindow;
		// Import and export share the single file browser built above.
		exporter.filebrowser = fileBrowser;

		// Wakes every component not under an inactive node. Hidden screens and the Prefabs stay
		// inactive.
		root.SetActive(true);
		return root;
	}

	/// <summary>
	/// Parents the node before setting its flag. With active false it stays hidden even when its
	/// parent is activated, and with true it is still inactive while any ancestor is.
	/// </summary>
	static GameObject Node(string name, GameObject parent, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.SetParent(parent.transform);
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>
	/// Names such as List, Name and Slider repeat under different parents, so only the slash paths
	/// the tests use tell them apart.
	/// </summary>
	static T Part<T>(string name, GameObject parent) where T : Component, new()
	{
		return Node(name, parent).AddComponent<T>();
	}

	static Text Label(string name, GameObject parent)
	{
		return Part<Text>(name, parent);
	}

	/// <summary>
	/// Pass wholeNumbers true for the 0 to 255 channel sliders, and false for the continuous 0 to 1
	/// submaster and crossfade sliders.
	/// </summary>
	static Slider Range(string name, GameObject parent, float min, float max, bool wholeNumbers)
	{
		Slider slider = Part<Slider>(name, parent);
		slider.minValue = min;
		slider.maxValue = max;
		slider.wholeNumbers = wholeNumbers;
		return slider;
	}

	static InputField RangeField(string name, GameObject parent, SlidersController slidersController)
	{
		InputField field = Part<InputField>(name, parent);
		NumericInputRange numericRange = field.gameObject.AddComponent<NumericInputRange>();
		numericRange.inputField = field;
		numericRange.slidersController = slidersController;
		// Ending an edit in the field calls ModificationEnd on the NumericInputRange on the same
		// object.
		field.onEndEdit.AddListener(numericRange.ModificationEnd);
		return field;
	}

	static Toggle Choice(string name, ToggleGroup group)
	{
		Toggle toggle = Part<Toggle>(name, group.gameObject);
		// Joining the group is what makes the sibling toggles exclusive.
		toggle.group = group;
		return toggle;
	}
}
