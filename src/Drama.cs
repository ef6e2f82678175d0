/*
 * Plays the game script from two XML resources: GameText holds localized strings by id, and
 * DramaDemo holds chapters of acts whose child nodes run in order. sortPointer indexes the next
 * node of the current act. SortActs reads that node and sends it to the lines display, the fork
 * choices, the sound and effect players, or a battle, puzzle or ending. It passes if, else and
 * endif nodes to the _logic delegate, which is either Progress or Pass. The act id, language,
 * pointer and logic mode are kept in PlayerPrefs, so StartDrama can resume where OnApplicationQuit
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class Drama : MonoBehaviour
{
    public static Drama current;
    public StageInput input;
    private XmlDocument drama = new XmlDocument();
    private XmlDocument gText = new XmlDocument();
    private XmlNodeList allChapters;
    private XmlNodeList allActs;
    private XmlElement curAct;
    private XmlNodeList allText;
    private int sortPointer;
    private State _state = State.other;
    private LogicProgress _logic;
    private static Dictionary<string, int> ap;

    public State state
    {
        get => _state;
        set => SetState(value);
    }

    public string curActId
    {
        // Only the first character of the id is compared with a chapter id, so "1_2" is looked up
        // in the chapter whose id starts with "1".
        get => PlayerPrefs.GetString("curActId", "0_0");
        set => PlayerPrefs.SetString("curActId", value);
    }

    public string language
    {
        get => PlayerPrefs.GetString("language", "en");
        set
        {
            PlayerPrefs.SetString("language", value);
            FontHandle.current.UpdateFont();
        }
    }

    private void Awake()
    {
        current = this;
        gText.LoadXml(((TextAsset)Resources.Load("GameText")).text);
        allText = gText.SelectSingleNode("root").ChildNodes;
        drama.LoadXml(((TextAsset)Resources.Load("DramaDemo")).text);
        allChapters = drama.SelectSingleNode("root/drama").ChildNodes;
    }

    public void StartDrama()
    {
        // The saved mode lets a resume inside a true if-branch keep skipping its else part. Any
        // stored value other than "Progress" restores Pass.
        if (PlayerPrefs.GetString("_logic", "Progress") == "Progress")
            _logic = Progress;
        else
            _logic = Pass;
        
        sortPointer = PlayerPrefs.GetInt("sortPointer", 0);
        PickChapter();
        // Passing isNewAct as false keeps the saved pointer instead of zeroing it. ifJump defaults
        // to true, so the act starts playing at once.
        GoBackstage(curActId, false);
    }

    /// <summary>
    /// Scans every text entry for a matching id attribute and returns its child named after the
    /// current language. An unknown id, or an entry whose text is empty, logs an error and yields
    /// an empty string.
    /// </summary>
    public string GetGameText(string id)
    {
        var s = string.Empty;
        foreach (XmlElement item in allText)
            if (item.Attributes["id"].InnerText == id)
            {
                s = item.SelectSingleNode(language).InnerText;
                break;
            }

        if (s == string.Empty) Debug.LogError("找不到对应的游戏文本: " + id);

        return s;
    }

    private void PickChapter()
    {
        foreach (XmlElement item in allChapters)
            if (item.Attributes["id"].InnerText[0] == curActId[0])
            {
                allActs = item.ChildNodes;
                return;
            }

        Debug.LogError("找不到这个章节。" + " curActId: " + curActId);
    }

    public void GoBackstage(string actId, bool isNewAct = true, bool ifJump = true)
    {
        if (actId == string.Empty || actId == null)
        {
            Debug.LogError("目标幕ID为空。" + "actID: " + actId + " curActId: " + curActId);
            actId = curActId;
        }

        // curActId must change before PickChapter runs, because PickChapter reads it to find the
        // new chapter.
        if (actId[0] != curActId[0])
        {
            curActId = actId;
            PickChapter();
        }

        state = State.lines;
        curActId = actId;

        
        foreach (XmlElement item in allActs)
            if (item.Attributes["id"].InnerText == curActId)
            {
                curAct = item;
                if (isNewAct) sortPointer = 0;
                if (ifJump) SortActs();
                return;
            }

        Debug.LogError("找不到这个幕。" + " curActId: " + curActId);
    }

    public void SortActs()
    {
        if (curAct == null)
        {
            Debug.LogError("当前幕为空，剧本被重置。" + "curActId: " + curActId + "[" + sortPointer + "]");
            GoBackstage("0_0");
            return;
        }

        // A pointer past the last node, as after an act's final lines, logs an error and restarts
        // the same act from node 0.
        if (sortPointer < 0 | sortPointer >= curAct.ChildNodes.Count)
        {
            Debug.LogError("指针飞出，被重置为零。" + "curActId: " + curActId + "[" + sortPointer + "]");
            sortPointer = 0;
        }

        var node = curAct.ChildNodes[sortPointer];
        switch (node.Name)
        {
            case "lines":
                // The pointer moves past a lines node before the node is shown, so the next
                // SortActs call from input goes on to the following node.
                sortPointer++;
                GoOnStage(node);
                break;
            case "fork":
                state = State.fork;
                // Forks and jumps reset the logic mode to Progress, so a Pass left over from an
                // if-branch does not skip the nodes after them.
                _logic = Progress;
                sortPointer++;
                GoOnStage(node.ChildNodes);
                break;
            case "jump":
                _logic = Progress;
                // The pointer is not advanced here because GoBackstage zeroes it for the target
                // act.
                GoBackstage(node.Attributes["id"].InnerText);
                break;
            case "sound":
                EAudio.current.Play(node.InnerText, node.Attributes["loop"] != null);
                sortPointer++;
                // Sound and effect nodes wait for no input, so SortActs calls itself to play the
                // next node at once.
                SortActs();
                break;
            case "effect":
                SEffect.current.Play(node.InnerText);
                sortPointer++;
                SortActs();
                break;
            case "battle":
                state = State.other;
                sortPointer++;
                Battle.current.StartBattle(node.InnerText, node.Attributes["win"].InnerText,
                    node.Attributes["lose"].InnerText);
                break;
            case "puzzle":
                state = State.other;
                sortPointer++;
                Puzzle.current.StartPuzzle(node.InnerText);
                break;
            case "end":
                state = State.other;
                sortPointer++;
                End.current.StartEnd(node.InnerText);
                break;
            case "if":
            case "else":
            case "endif":
                _logic();
                break;
            default:
                print("剧本中有无法被识别的行。" + "curActId: " + curActId + "[" + sortPointer + "]");
                sortPointer++;
                break;
        }
    }

    /// <summary>
    /// Take the nodes if key=k value=v, lines A, else, lines B, endif. If the saved log k equals v,
    /// Progress sets Pass and shows A; the later else then hands over to Pass, which skips to
    /// endif. If the value differs, Progress steps node by node past A until else and then shows B.
    /// Reaching endif under Progress only restores the mode and moves on.
    /// </summary>
    private void Progress()
    {
        switch (curAct.ChildNodes[sortPointer].Name)
        {
            case "if":
                if (Log.GetLog(curAct.ChildNodes[sortPointer].Attributes["key"].InnerText) !=
                    curAct.ChildNodes[sortPointer].Attributes["value"].InnerText)
                {
                    sortPointer++;
                    _logic();
                }
                else
                {
                    _logic = Pass;
                    sortPointer++;
                    SortActs();
                }

                break;
            case "else":
                sortPointer++;
                SortActs();
                break;
            case "endif":
                _logic = Progress;
                sortPointer++;
                SortActs();
                break;
            default:
                sortPointer++;
                _logic();
                break;
        }
    }

    /// <summary>
    /// Skips to the next endif node, restores Progress and continues after it. It expects an endif
    /// later in the act.
    /// </summary>
    private void Pass()
    {
        while (curAct.ChildNodes[sortPointer].Name != "endif") sortPointer++;
        _logic = Progress;
        sortPointer++;
        SortActs();
    }

    private void GoOnStage(XmlNode lines)
    {
        Lines.current.UpdateLines(lines.SelectSingleNode(language).InnerText);
    }

    /// <summary>
    /// Only the first two child options are used. Each gives its text in the current language and a
    /// destination act id.
    /// </summary>
    private void GoOnStage(XmlNodeList fork)
    {
        // Fewer than two choices means the fork UI must be enabled before choices[0] and
        // choices[1] can be filled.
        if (Fork.choices.Count < 2) Stage.current.EnableFork();
        for (var i = 0; i <= 1; i++)
        {
            Fork.choices[i].uiText.text = fork[i].SelectSingleNode(language).InnerText;
            Fork.choices[i].destinationId = fork[i].Attributes["id"].InnerText;
            if (((XmlElement)fork[i]).HasAttribute("key"))
            {
                Fork.targetLog = fork[i].Attributes["key"].InnerText;
                Fork.choices[i].logValue = fork[i].Attributes["value"].InnerText;
            }
        }
    }

    private void SetState(State state)
    {
        switch (state)
        {
            case State.lines:
                Stage.current.ShowLines();
                break;
            case State.fork:
                Stage.current.ShowFork();
                break;
            case State.other:
                break;
        }

        // _state is stored before ChangeHandle because the input handler reads Drama.current.state
        // to pick its handler.
        _state = state;
        input.ChangeHandle();
    }

    /// <summary>
    /// Saves a pointer that replays the last shown lines on resume. For nodes lines, sound, effect,
    /// lines with sortPointer at 4, index steps from 3 to 2, back over the effect and sound to 0,
    /// then up to 1, so the sound, the effect and the last lines all replay. A fork, puzzle, battle
    /// or end just before the pointer is stepped over first, so the lines before it show again.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (curAct == null) return;
        var index = sortPointer - 1;
        if (index >= 1)
        {
            if (curAct.ChildNodes[index].Name == "fork" || curAct.ChildNodes[index].Name == "puzzle" ||
                curAct.ChildNodes[index].Name == "battle" || curAct.ChildNodes[index].Name == "end")
                index--;
            if (index >= 1)
            {
                index--;
                while (index >= 0 && (curAct.ChildNodes[index].Name == "sound" ||
                                     curAct.ChildNodes[index].Name == "effect")) index--;
                index++;
            }
        }
        else
        {
            index = 0;
        }

        PlayerPrefs.SetInt("sortPointer", index);
        print("剧本存档。" + "curActId: " + curActId + "[" + index + "]");

        if (_logic == Progress)
            PlayerPrefs.SetString("_logic", "Progress");
        else
            PlayerPrefs.SetString("_logic", "Pass");        
    }

    private delegate void LogicProgress();
}
