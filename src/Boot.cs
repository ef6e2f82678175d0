using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start, in place of the scene: builds every object that the scripts reference under an
/// inactive root, with blank placeholder art named after its role, wires their fields, then turns
/// the root on so the scripts wake with their fields set. Prefabs sit under an inactive holder,
/// each active itself, so they don't run but their copies do.
/// </summary>
public static class Boot
{
    [RuntimeInitializeOnLoadMethod]
    private static void StartGame()
    {
        var root = new GameObject("Game");
        root.SetActive(false);
        var prefabs = Make("Prefabs", root, false);
        Make("EventSystem", root).AddComponent<EventSystem>();

        var fontHandle = Make("FontHandle", root).AddComponent<FontHandle>();
        fontHandle.enFont0 = new Font("EnFont0");
        fontHandle.enFont1 = new Font("EnFont1");
        fontHandle.cnFont = new Font("CnFont");
        BuildStage(root, prefabs, fontHandle);
        BuildStory(root, prefabs);
        BuildPuzzles(root, prefabs);
        BuildBattles(root);
        root.SetActive(true);
    }

    private static void BuildStage(GameObject root, GameObject prefabs, FontHandle fontHandle)
    {
        var stage = Make("Stage", root).AddComponent<Stage>();
        stage.mirror = Picture("Mirror", stage.gameObject, false).gameObject;
        var mirrorDrag = stage.mirror.AddComponent<MirrorDrag>();
        mirrorDrag.dark = Picture("MirrorDark", stage.mirror).transform;
        mirrorDrag.reflectionInner = Picture("ReflectionInner", stage.mirror).transform;
        mirrorDrag.reflectionOuter = Picture("ReflectionOuter", stage.mirror).transform;
        var cracked = Art("PinCracked");
        for (var i = 0; i < 4; i++)
        {
            var pin = Picture("Pin" + i, stage.mirror);
            pin.gameObject.AddComponent<Button>();
            pin.gameObject.AddComponent<Pin>().pinSprites = new[] { pin.sprite, cracked };
        }

        stage.forkBox = Make("ForkBox", stage.gameObject, false);
        stage.choice0 = Choice("Choice0", stage.forkBox);
        stage.choice1 = Choice("Choice1", stage.forkBox);
        fontHandle.forks = new[] { stage.choice0.uiText, stage.choice1.uiText };

        var langSetting = Make("LangSetting", prefabs).AddComponent<LangSetting>();
        langSetting.bgs = new[]
        {
            Picture("EnglishBg", langSetting.gameObject, false).gameObject,
            Picture("ChineseBg", langSetting.gameObject, false).gameObject
        };
        langSetting.texts = new[]
            { ShadowLabel("English", langSetting.gameObject, "English"), ShadowLabel("Chinese", langSetting.gameObject, "中文") };
        stage.langSetting = langSetting.gameObject;

        stage.menu = Make("Menu", stage.gameObject, false);
        Picture("Title", stage.menu);
        fontHandle.menu = stage.menu.AddComponent<StartMenu>().start = Label("StartText", stage.menu);
        stage.dark = Picture("Dark", stage.gameObject);
    }

    private static void BuildStory(GameObject root, GameObject prefabs)
    {
        var drama = Make("Drama", root);
        drama.AddComponent<Drama>().input = drama.AddComponent<StageInput>();

        var lines = Make("Lines", root).AddComponent<Lines>();
        lines.typeSound = Source(lines.gameObject, "Type");
        lines.linesText = Label("LinesText", lines.gameObject);

        var hint = Make("Hint", root).AddComponent<Hint>();
        hint.typeSound = Source(hint.gameObject, "Type");
        hint.hintImage = Picture("HintImage", hint.gameObject, false);
        hint.hintText = ShadowLabel("HintText", hint.hintImage.gameObject);
        hint.hintShadow = hint.hintText.GetComponent<Shadow>();

        var eAudio = Make("EAudio", root).AddComponent<EAudio>();
        foreach (var sound in new[] { "Rain", "Knock", "CloseHeart" }) eAudio.audios.Add(Clip(sound));
        eAudio.bgms.Add(Clip("MainTitle"));
        for (var i = 0; i < 2; i++)
        {
            eAudio.sources[i] = Source(Make("Sound" + i, eAudio.gameObject));
            eAudio.bgmSources[i] = Source(Make("Music" + i, eAudio.gameObject));
            eAudio.bgmSources[i].loop = true;
        }

        var effect = Make("SEffect", root).AddComponent<SEffect>();
        effect.audioSource = Source(effect.gameObject);
        effect.anima = effect.gameObject.AddComponent<Animator>();
        effect.screen = effect.gameObject.AddComponent<OLDTVScreen>();
        effect.tube = effect.gameObject.AddComponent<OLDTVTube>();

        var dialogs = Make("Dialogs", root).AddComponent<Dialogs>();
        dialogs.showAudio = Source(dialogs.gameObject, "DialogShow");
        dialogs.clickAudio = Source(dialogs.gameObject);
        for (var i = 0; i < 4; i++) dialogs.click[i] = Clip("Click" + i);
        dialogs.errorDialog = Picture("ErrorDialog", prefabs).gameObject.AddComponent<ErrorDialog>();
        dialogs.errorDialog.buttonText = Label("ErrorText", dialogs.errorDialog.gameObject);
        dialogs.errorDialog.gameObject.AddComponent<Button>().onClick.AddListener(dialogs.errorDialog.OnButtonClicked);
        dialogs.sureDialog = Picture("SureDialog", prefabs).gameObject.AddComponent<SureDialog>();
        dialogs.sureDialog.buttonText0 = SureButton("Sure0", dialogs.sureDialog);
        dialogs.sureDialog.buttonText1 = SureButton("Sure1", dialogs.sureDialog);

        var end = Make("End", root).AddComponent<End>();
        end.anima = end.gameObject.AddComponent<Animator>();
        end.anima.enabled = false;
        end.puzzle2End = Picture("Puzzle2End", end.gameObject, false).gameObject;
    }

    /// <summary>
    /// Puzzle.EndPuzzle1 destroys every child of Puzzle, so only the copies it makes go under it.
    /// </summary>
    private static void BuildPuzzles(GameObject root, GameObject prefabs)
    {
        var puzzle = Make("Puzzle", root).AddComponent<Puzzle>();
        puzzle.mouse = Picture("Mouse", root, false).gameObject;
        puzzle.mouse.AddComponent<Mouse>();

        var ripple = Make("Ripple", prefabs).AddComponent<Ripple>();
        ripple.anima = ripple.gameObject.AddComponent<Animator>();
        ripple.source = Source(ripple.gameObject);
        ripple.waterFlowSource = Source(ripple.gameObject, "WaterFlow");
        for (var i = 0; i < 3; i++) ripple.drip[i] = Clip("Drip" + i);
        ripple.menu = Make("RippleMenu", ripple.gameObject, false);
        ripple.menu.AddComponent<RectTransform>();
        var menu = ripple.menu.AddComponent<Menu>();
        menu.cells.Add(Cell("HomeCell", "Send home", 0, menu));
        menu.cells.Add(Cell("EndCell", "End", 1, menu));
        puzzle.ripple = ripple.gameObject;

        puzzle.fish = Make("Fish", prefabs).AddComponent<Fish>();
        puzzle.fish.transform.position = new Vector3(0, -2, 0);
        puzzle.fish.rbody = puzzle.fish.gameObject.AddComponent<Rigidbody2D>();
        puzzle.fish.rbody.drag = 1;
        puzzle.fish.rbody.angularDrag = 3;
        puzzle.fish.anima = puzzle.fish.gameObject.AddComponent<Animator>();
        puzzle.fish.text = puzzle.fish.gameObject.AddComponent<Text>();

        puzzle.distributionBox = Make("DistributionBox", prefabs);
        var ecg = Make("ECG", puzzle.distributionBox).AddComponent<ECGPeal>();
        ecg.source = Source(ecg.gameObject);
        ecg.shortPeal = Clip("ShortPeal");
        ecg.longPeal = Clip("LongPeal");
        var cover = Picture("Cover", puzzle.distributionBox).gameObject.AddComponent<CoverDrag>();
        cover.enabled = false;
        var lightClick = Picture("Light", puzzle.distributionBox).gameObject.AddComponent<LightClick>();
        lightClick.anima = lightClick.gameObject.AddComponent<Animator>();
        lightClick.coverDrag = cover;
        var switchClick = Picture("Switch", puzzle.distributionBox).gameObject.AddComponent<SwitchClick>();
        Source(switchClick.gameObject, "SwitchOff");
        switchClick.off = Art("SwitchOff");
        switchClick.eCGAnima = ecg.gameObject.AddComponent<Animator>();
        switchClick.boxAnima = puzzle.distributionBox.AddComponent<Animator>();

        var cameraRig = Make("MainCamera", root);
        cameraRig.AddComponent<Camera>();
        puzzle.cMove = cameraRig.AddComponent<CameraMove>();
        puzzle.cMove.enabled = false;
        puzzle.cMove.rbody = cameraRig.AddComponent<Rigidbody>();
        var beams = Make("Beams", root, false).AddComponent<Beams>();
        beams.aSource = Source(Make("BeamSound", beams.gameObject));
        for (var i = 0; i < 10; i++)
        {
            beams.beams[i] = Picture("Beam" + i, beams.gameObject).gameObject;
            beams.beams[i].transform.position = new Vector3(i % 2 * 4 - 2, 0, i / 2 * 10 + 10);
        }

        for (var i = 0; i < 5; i++) beams.extinguish[i] = Clip("Extinguish" + i);
        puzzle.cMove.beams = beams;
    }

    private static void BuildBattles(GameObject root)
    {
        var battle = Make("Battle", root).AddComponent<Battle>();
        battle.walls = Make("Walls", battle.gameObject, false);
        battle.walls.AddComponent<RectTransform>();
        battle.walls.AddComponent<Image>().sprite = Art("Walls");
        var heart = Picture("Heart", battle.walls);
        heart.gameObject.AddComponent<Heart>();
        battle.walls.AddComponent<Walls>().heart = heart;

        battle.gunsRow = Make("GunsRow", battle.gameObject, false).AddComponent<GunsRow>();
        battle.gunsRow.gun = Make("Gun", battle.gunsRow.gameObject, false);
        battle.gunsRow.gun.AddComponent<Animator>();
        battle.gunsRow.gun.AddComponent<Gun>().memory = Hazard(battle.gunsRow.gun);
        Make("Image", battle.gunsRow.gun).AddComponent<Animator>();

        var clowns = Make("Clowns", battle.gameObject, false);
        var clownRow = Make("ClownRow", clowns).AddComponent<ClownRow>();
        clownRow.happyClown = Clown("HappyClown", clownRow.gameObject, true);
        clownRow.sadClown = Clown("SadClown", clownRow.gameObject, false);
        battle.faceRow = Make("FaceRow", clowns).AddComponent<FaceRow>();
        for (var i = 0; i < 2; i++)
        {
            battle.faceRow.happyClowns[i] = Make("HappyMask" + i, battle.faceRow.gameObject);
            Clown("FaceClown", battle.faceRow.happyClowns[i], true);
            battle.faceRow.SadClown[i] = Make("SadMask" + i, battle.faceRow.gameObject);
            Clown("FaceClown", battle.faceRow.SadClown[i], false);
        }

        var faces = Make("Faces", battle.gameObject, false);
        for (var row = 0; row < 2; row++)
        {
            var face = Make("FaceRow" + row, faces).AddComponent<Face>();
            face.transform.position = new Vector3(0, 3 - 6 * row, 0);
            face.faceSprite = Art("FaceSprite");
            face.escapeSprite = Art("EscapeSprite");
            for (var i = 0; i < 5; i++)
            {
                face.faces[i] = Make("Face", face.gameObject);
                Hazard(face.faces[i]);
            }
        }

        battle.rows = new[] { battle.gunsRow.gameObject, clowns, faces };
    }

    /// <summary>
    /// A clown whose FaceClown gives its own Memory a fixed kind and shows its two faces.
    /// </summary>
    private static GameObject Clown(string name, GameObject parent, bool ifFace)
    {
        var clown = Make(name, parent, false);
        var faceClown = clown.AddComponent<FaceClown>();
        faceClown.ifFace = ifFace;
        faceClown.memory = Hazard(clown);
        faceClown.faces = new[] { Picture("ClownFace0", clown, false).gameObject, Picture("ClownFace1", clown, false).gameObject };
        return clown;
    }

    private static Memory Hazard(GameObject go)
    {
        go.AddComponent<SpriteRenderer>().sprite = Art(go.name);
        go.AddComponent<PolygonCollider2D>();
        return go.AddComponent<Memory>();
    }

    private static Fork Choice(string name, GameObject parent)
    {
        var text = ShadowLabel(name, parent);
        var fork = text.gameObject.AddComponent<Fork>();
        fork.uiText = text;
        fork.bg = Picture(name + "Bg", text.gameObject, false).gameObject;
        return fork;
    }

    private static MenuCell Cell(string name, string text, int index, Menu menu)
    {
        var cell = Picture(name, menu.gameObject).gameObject.AddComponent<MenuCell>();
        cell.text = Label(name + "Text", cell.gameObject, text);
        cell.index = index;
        cell.menu = menu;
        return cell;
    }

    private static Text SureButton(string name, SureDialog sureDialog)
    {
        var text = Label(name, sureDialog.gameObject);
        text.gameObject.AddComponent<Button>().onClick.AddListener(sureDialog.OnButtonClicked);
        return text;
    }

    private static GameObject Make(string name, GameObject parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    private static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Text ShadowLabel(string name, GameObject parent, string text = "")
    {
        var label = Label(name, parent, text);
        label.gameObject.AddComponent<Shadow>();
        return label;
    }

    private static Image Picture(string name, GameObject parent, bool active = true)
    {
        var image = Make(name, parent, active).AddComponent<Image>();
        image.sprite = Art(name);
        return image;
    }

    private static Sprite Art(string name)
    {
        var sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// Half a second of silence.
    /// </summary>
    private static AudioClip Clip(string name)
    {
        return AudioClip.Create(name, 4000, 1, 8000, false);
    }

    private static AudioSource Source(GameObject go, string clip = null)
    {
        var source = go.AddComponent<AudioSource>();
        if (clip != null) source.clip = Clip(clip);
        return source;
    }
}
