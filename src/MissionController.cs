/*
 * Runs one mission. On Start it reads the chosen difficulty from PlayerPrefs, finds the
 * BotGenerator and spawns terrorists, swat and hostages in the counts taken from the
 * per-difficulty tables. Each death is reported through OnTerroristDown, OnSwatDown or
 * OnHostageDown. These update the killed counters and labels, then call GameManager to win when
 * every terrorist is down, or to lose when every swat or every hostage is. Awake must run before
 * anything reads the static instance.
 */
using TelveTecStudio;
using PoliceSniper;
using UnityEngine;
using UnityEngine.UI;

public class MissionController : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the MissionController that woke last, so callers reach it through this field
    /// after that point.
    /// </summary>
    public static MissionController instance;

    [SerializeField]
    private Text terroristAliveText, swatAliveText;
    private BotGenerator botGenerator;
    [SerializeField]
    private Tutorial tutorial;

    /// <summary>
    /// SpawnMission sets the totals. The killed counters start at zero and only rise, and a win or
    /// loss fires when a killed counter equals its total.
    /// </summary>
    public int terroristCount, terroristsKilled, hostagesCount, hostagesKilled, swatCount, swatKilled;

    public Difficult curMissionDifficult = Difficult.easy;

    /// <summary>
    /// Each table is indexed by (int)curMissionDifficult, so it needs one entry per Difficult
    /// value. With these defaults, hard gives 8 terrorists, 8 hostages, 4 swat and a reward of 300.
    /// </summary>
    [SerializeField]
    private int[] rewardsForDifficult = {100,100, 200, 300},
                                            terroristsCountPerDifficult = {3,4,6,8},
                                        hostagesCountPerDifficult = {3,4,6,8},
                swatCountPerDifficult = {1,2,3,4}
        ;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {

        LoadPrefs();
        // Found after LoadPrefs and before SpawnMission, which uses it at once.
        botGenerator = FindObjectOfType<BotGenerator>();

        SpawnMission();
	}

    private void LoadPrefs()
    {
        // A missing key reads as 0, which is the tutorial. Stored values 0 to 3 map to the
        // Difficult value of the same number, and any other value leaves the field's default of
        // easy.
        switch (PlayerPrefs.GetInt("SelectedDifficult",0))
        {
            case 0:
                 curMissionDifficult = Difficult.tutorial;
                break;
            case 1:
                curMissionDifficult = Difficult.easy;
                break;
            case 2:
                curMissionDifficult = Difficult.medium;
                break;
            case 3:
                curMissionDifficult = Difficult.hard;
                break;
        }
    }

	
    public void SpawnMission()// РЅР°С‡Р°С‚СЊ РЅРѕРІСѓСЋ РёРіСЂСѓ
    {
        
       
        terroristCount = terroristsCountPerDifficult[(int)curMissionDifficult];
        hostagesCount = hostagesCountPerDifficult[(int)curMissionDifficult];
        swatCount = swatCountPerDifficult[(int)curMissionDifficult];
        // Random.Range with int bounds excludes the maximum, so for 6 terrorists this picks 0 to
        // 3. That many spawn as addSpawn, and the remaining 6 minus that number spawn as
        // startSpawn.
        int terroristsAfter = Random.Range(0, terroristCount / 2 + 1);
        botGenerator.SpawnBotsInBuilding(terroristCount- terroristsAfter, BotGenerator.BotType.terrorist, BotGenerator.SpawnType.startSpawn);
        botGenerator.SpawnBotsInBuilding(terroristsAfter, BotGenerator.BotType.terrorist, BotGenerator.SpawnType.addSpawn);
        botGenerator.SpawnBotsInBuilding(swatCount, BotGenerator.BotType.swat,BotGenerator.SpawnType.addSpawn);
        botGenerator.SpawnBotsInBuilding(hostagesCount, BotGenerator.BotType.hostages, BotGenerator.SpawnType.startSpawn);
        if (!isTutorial())
        {
            botGenerator.SetSwatMax(swatCountPerDifficult[(int)curMissionDifficult]);
        }
        else
        {
            // In the tutorial the swat maximum is zero and tutorial step 0 opens as soon as bots
            // are spawned.
            botGenerator.SetSwatMax(0);
            Tutorial.instance.ShowTutorial(0);
        }
        terroristAliveText.text = terroristsKilled + "/" + terroristCount + "\n" + "Terrorist's";
        swatAliveText.text = (swatCount-swatKilled) + "/" + swatCount + "\n" + "Swat's";
        // The key includes the difficulty, so this runs once per difficulty until PlayerPrefs is
        // cleared, and never in the tutorial.
        if (curMissionDifficult != Difficult.tutorial && PlayerPrefs.GetInt("StartMissionWithLevel" + (int)curMissionDifficult, 0) == 0)
        {
            GBNHZshow.Instance.Show("missiontrigger2");
            PlayerPrefs.SetInt("StartMissionWithLevel" + (int)curMissionDifficult, 1);
        }
        
    }
    public void OnSwatDown()// РІС‹Р·С‹РІР°РµС‚СЃСЏ РєР°Р¶РґС‹Р№ СЂР°Р· РєРѕРіРґР° swat СѓР±РёРІР°СЋС‚, СЂР°Р·РґРµР»С‘РЅ СЃ terro down С‚.Рє. РЅР° С‚СѓС‚РѕСЂРёР°Р»Рµ РќР• РІС‹Р·С‹РІР°РµС‚СЃСЏ
    {
        swatKilled++;
        swatAliveText.text = (swatCount - swatKilled) + "/" + swatCount + "\n" + "Swat's";
        // The test is for equality, so the loss fires only on the call that brings the living swat
        // count to zero.
        if (((swatCount - swatKilled) == 0)) // РµСЃР»Рё РІСЃРµС… swat  - СѓР±РёР»Рё РёРіСЂРѕРєР°
        {
            GameManager.instance.LoseGame();
             Debug.Log("Проиграл,все сваты убиты");
        }
    }
    public void OnTerroristDown()//вызываетс каждый раз когда terrorist убивают
    {
        // This is tested before the increment, so tutorial step 1 appears on the first terrorist
        // kill only.
        if (isTutorial() && terroristsKilled == 0)
        {
            tutorial.ShowTutorial(1);
        }
        
        terroristsKilled++;
        terroristAliveText.text = terroristsKilled + "/" + terroristCount + "\n" + "Terrorist's";
        if ((terroristCount - terroristsKilled) == 0) // РµСЃР»Рё РІСЃРµС… С‚РµСЂСЂРѕСЂРёСЃС‚РѕРІ - СѓР±РёР»Рё РёРіСЂРѕРєР°
        {
            // Example: on easy with the default tables, the fourth kill earns 100 and raises
            // completeLevelcount1 by one.
            GameManager.instance.EarnMoney(rewardsForDifficult[(int)curMissionDifficult]);
            GameManager.instance.WinGame();
            if(isTutorial())
                PlayerPrefs.SetInt("tutorCompleted", 1);
            int curAmoutOfLevelCount = PlayerPrefs.GetInt("completeLevelcount" + ((int)curMissionDifficult).ToString(), 0);
            PlayerPrefs.SetInt("completeLevelcount" + ((int)curMissionDifficult).ToString(), curAmoutOfLevelCount + 1);
        }
    }
    // показывает всю карту в дальнейшем
    public void OpenLevel()
    {
        // Sets the completion count of all four difficulty indices, 0 to 3, to 10.
        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.SetInt("completeLevelcount" + i.ToString(),10);
        }
    }
    public void OnHostageDown()//РєР°Р¶РґС‹Р№ СЂР°Р· РєРѕРіРґР° Hostage СѓР±РёРІР°СЋС‚
    {
        hostagesKilled++;
        // As with swat, the loss fires on the kill that leaves zero hostages alive.
        if ((hostagesCount - hostagesKilled) == 0) // РµСЃР»Рё РІСЃРµС… Р·Р°Р»РѕР¶РЅРёРєРѕРІ - СѓР±РёР»Рё РёРіСЂРѕРєР°
        {
            GameManager.instance.LoseGame();
            Debug.Log("Проиграл,все заложники убиты");
        }
    }
    public bool isTutorial()// Р»Рё РјРёСЃСЃРёСЏ СЏРІР»СЏРµС‚НЎСЏ С‚СѓС‚РѕСЂРёР°Р»РѕРј РЅР°С‡Р°Р»СЊРЅС‹Рј
    {
        return (curMissionDifficult == Difficult.tutorial);
    }




    /// <summary>
    /// These values double as PlayerPrefs codes and table indices, so reordering them changes both
    /// saved data and lookups.
    /// </summary>
    public enum Difficult
    {
        tutorial = 0,
        easy = 1,
        medium = 2,
        hard = 3
    }
}
