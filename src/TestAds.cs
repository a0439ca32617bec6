/*
 * Runs a loading status screen: OnEnable shows the loading panel and subscribes OnAdsLoad to
 * GBNHZinit, whose callback appends a result line and hides the panel. OnLoad reads the characters
 * sheet for bookId and lists each row in charText.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestAds : MonoBehaviour
{
    [SerializeField] private GameObject loadingPanel;
    [SerializeField] private Text charText;
    [SerializeField] private string bookId;

    void Start()
    {
        charText.text = "Загрузка данных..\n";
    }
    
    private void OnEnable()
    {
        loadingPanel.SetActive(true);

        GBNHZinit.AddOnLoadListener(OnAdsLoad);
    }

    private void OnDisable()
    {
        // Unsubscribing here keeps a disabled screen from receiving load callbacks.
        GBNHZinit.RemoveOnLoadListener(OnAdsLoad);
    }

    private bool adsLoaded;

    private void OnAdsLoad(bool ok)
    {
      


        charText.text += ok ? "Загружены данные по Crosspromo и Youtube\n" : "Не загружены данные по Crosspromo и Youtube\n";

         adsLoaded = true;

        loadingPanel.SetActive(false);
    }


    private bool balanceLoaded;

    private void OnLoad(string id, bool succsess)
    {
        // Callbacks for any other id are ignored.
        if (id == bookId)
        {
            var chars = LANRIDORCloud.ReadSheet<CharInfo>(bookId, "characters");

            if (chars != null)
            {
                charText.text += succsess
                    ? "Облако доступно\nЗагружены данные из <b>облака</b>\n"
                    : "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n";

                // Each row prints as index, name, age in parentheses and health in red, for
                // example 0 - A (30) followed by 75.5 in red.
                for (int i = 0; i < chars.Length; i++)
                    charText.text += i + " - " +
                                    chars[i].name +
                                    " (" + chars[i].age + ")" +
                                    " <color=red>" + chars[i].health + "</color>\n";
            }
            else
            {
                charText.text += succsess
                    ? "Облако доступно\nДанных нет\n"
                    : "<color=red>Облако недоступно</color>\nДанных в файле нет\n";
            }

            balanceLoaded = true;

            // The panel closes here only if the ads callback has already run, while OnAdsLoad
            // closes it in every case.
            if (adsLoaded)
            {
                loadingPanel.SetActive(false);
            }
        }
    }

    public void Restart()
    {
        loadingPanel.SetActive(true);
        
        SceneManager.LoadScene(0);
    }

    public void Reward()
    {
        charText.text = "Reward\n";
    }

    [Serializable]
    public class CharInfo
    {
        public string name;
        public int age;
        public float health;
    }
}
