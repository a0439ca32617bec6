// Stand-in for the publisher's ads, analytics and cloud SDK: no network, so nothing loads, no ad shows, and events are only logged.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GBNHZInhouseshow
{
}

namespace TelveTecStudio
{
}

public static class GBNHZinit
{
    private static readonly List<Action<bool>> listeners = new List<Action<bool>>();
    private static Answer answer;

    /// <summary>No remote setting here.</summary>
    public static string GetUrlPolicy()
    {
        return "";
    }

    /// <summary>The listener hears on the next frame that the ad data could not be loaded.</summary>
    public static void AddOnLoadListener(Action<bool> listener)
    {
        listeners.Add(listener);
        if (answer == null)
        {
            answer = new GameObject("GBNHZinit").AddComponent<Answer>();
        }
    }

    public static void RemoveOnLoadListener(Action<bool> listener)
    {
        listeners.Remove(listener);
    }

    private class Answer : MonoBehaviour
    {
        private void Update()
        {
            foreach (Action<bool> listener in listeners.ToArray())
            {
                listener(false);
            }
            listeners.Clear();
            answer = null;
            Destroy(gameObject);
        }
    }
}

public class GBNHZshow
{
    public static readonly GBNHZshow Instance = new GBNHZshow();

    public void Show(string placement)
    {
        Debug.Log("ad placement: " + placement);
    }
}

public class LANRIDORFlurry
{
    public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();

    public void pSetEventStr(string eventName)
    {
        Debug.Log("event: " + eventName);
    }

    public void pSetEventKeyVal(string key, string value)
    {
        Debug.Log("event: " + key + " = " + value);
    }
}

public static class LANRIDORCloud
{
    /// <summary>No cloud and no sheet file here.</summary>
    public static T[] ReadSheet<T>(string book, string sheet)
    {
        return null;
    }
}
