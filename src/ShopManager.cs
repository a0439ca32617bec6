/*
 * Runs the shop for items, upgrades and consumables. Start loads ownership, upgrade levels,
 * consumable counts and the selected item from PlayerPrefs into the serialized arrays, then draws
 * the panel. Each purchase method asks GameManager whether the price is affordable, spends it,
 * updates the struct in memory and its PlayerPrefs key, then calls RefreshGallery.
 * currentViewedItem drives the gallery, the item camera and the buy buttons. currentSelectedItem
 * is the choice that gets saved under selectedItem. Item 0 counts as owned unless its key says
 * otherwise.
 */
using TelveTecStudio;
using PoliceSniper;
using System;
using UnityEngine;
using UnityEngine.UI;

// РњРµРЅРµРґР¶РµСЂ РјР°РіР°Р·РёРЅР°, СѓРїСЂР°РІР»СЏРµС‚ РІРёРґРёРјС‹Рј РѕР±СЉРµРєС‚РѕРј РјР°РіР°Р·РёРЅР°,СЋ. РєСЂРѕРјРµ С‚РѕРіРѕ Р·РґРµСЃСЊ РїСЂРѕРёСЃС…РѕРґРёС‚ РїРѕРєСѓРїРєР°
// Р°РїРіСЂРµР№РґР°, Рё СЂР°СЃС…РѕРґРЅРёРєРѕРІ 
public class ShopManager : MonoBehaviour {

    [SerializeField]private Consumable[] consumables;
    [SerializeField]public UpgradeBars[] upgradeBars;
    [SerializeField] public Item[] items;

    /// <summary>
    /// NextItem and PreviousItem wrap currentViewedItem within 0 to maxItems-1 and index items with
    /// it, so items needs at least maxItems entries.
    /// </summary>
    [SerializeField]
    private int currentViewedItem,
                 currentSelectedItem,
                 maximumUpgradeLvl = 10,
                maxItems = 6;

    [SerializeField]
    private ItemCameraController itemCameraController;

    [SerializeField]
    private Text itemName, itemPrice;

    [SerializeField]
    private GameObject buyButton, closeButton;

    void Start()
    {
        LoadPrefs();
        RefreshGallery();
    }
    private void LoadPrefs()
    {

      

        // The default differs by index: item 0 reads as bought when its key is missing, and every
        // other item reads as not bought.
        for (int i=0;i<items.Length;i++)
        {   if (i != 0)
                items[i].isBought = PlayerPrefs.GetInt("ItemBuyed" + i, 0) > 0;// РїРѕР»СѓС‡Р°РµРј Рё Р·Р°РіСЂСѓР¶Р°РµРј РёРЅС„РѕСЂРјР°С†РёСЋ о РєСѓРїР»РµРЅРЅС‹С… РїСЂРµРґРјРµС‚Р°С…
            else
                items[i].isBought = PlayerPrefs.GetInt("ItemBuyed" + i, 1) > 0;
            // Each bar's level comes from Upgrade followed by its index.
            for (int j=0;j< upgradeBars.Length;j++)
            {
                upgradeBars[j].curLvl= PlayerPrefs.GetInt("Upgrade" + j, 0);// Р°Рї РіСЂРµР№РґС‹
            }
        }
        for (int i = 0; i < consumables.Length; i++)
        {
          // Counts come from consumables followed by the index, defaulting to zero.
          consumables[i].count = PlayerPrefs.GetInt("consumables" + i,0);
        }
        currentSelectedItem = PlayerPrefs.GetInt("selectedItem", 0);// РєР°РєРѕР№ РїСЂРµРґРјРµС‚ РІС‹Р±СЂР°РЅ СЃРµР№С‡Р°СЃ
        RefreshGallery();
    }



    public void UpgradeLevelUp(int id)// РїРѕРІС‹С€Р°РµСЂС‚ РІРµСЂСЃРёСЋ Р°РїРіСЂРµР№РґР° v
    {
        // At maximumUpgradeLvl the method returns without charging. Below it, the price is taken
        // at the current level, so upgradePrices needs at least maximumUpgradeLvl entries.
        int upgradeLvl = upgradeBars[id].curLvl;
        if (upgradeLvl >= maximumUpgradeLvl) return;
        int price = upgradeBars[id].upgradePrices[upgradeLvl];
        if (GameManager.instance.CheckMoney(price))
        {
            GameManager.instance.SpentMoney(price);
            // Example: at level 3 this charges upgradePrices[3], moves to level 4 and saves
            // Upgrade{id} as 4.
            upgradeBars[id].curLvl++;
            PlayerPrefs.SetInt("Upgrade" + id, upgradeBars[id].curLvl);
            RefreshGallery();
            LANRIDORFlurry.Instance.pSetEventStr("Upgrade"+upgradeBars[id].name);
             GBNHZshow.Instance.Show("upgrade");
        }
    }
    public void BuyItem()// РїРѕРєСѓРїРєР° РїСЂРµРґРјРµС‚Р° 
    {
        // Charges the price of the item being viewed, not the selected one.
        if (GameManager.instance.CheckMoney(items[currentViewedItem].price)) // РїСЂРѕРІРµСЂСЏРµС‚ РјРѕР¶РЅРѕ Р»Рё РєСѓРїРёС‚СЊ СЌС‚РѕС‚ РїСЂРµРґРјРµС‚
        {
            GameManager.instance.SpentMoney(items[currentViewedItem].price);
            PlayerPrefs.SetInt("ItemBuyed" + currentViewedItem, 1);// сохранение в prefs
            items[currentViewedItem].isBought = true;
            // Buying also makes the item the selected one and saves that.
            SelectItem();
            RefreshGallery();
           
         // The event is sent for every viewed index except 1.
         if(currentViewedItem!=1)   LANRIDORFlurry.Instance.pSetEventStr("Buy Item"+items[currentViewedItem].name);//С„Р»СѓСЂСЂРё
            GBNHZshow.Instance.Show("buyitem");
        }
    }
    public void BuyConsumable(int id)
    {
        if (GameManager.instance.CheckMoney(consumables[id].price)) // РїСЂРѕРІРµСЂСЏРµС‚ РјРѕР¶РЅРѕ Р»Рё РєСѓРїРёС‚СЊ СЌС‚РѕС‚ СЂР°СЃС…РѕРґРЅРёРє
        {
            GameManager.instance.SpentMoney(consumables[id].price);
            // The new count is saved immediately, and the reported event uses a fixed key and
            // value whatever the id is.
            consumables[id].count++;
            PlayerPrefs.SetInt("consumables" + id, consumables[id].count);
            LANRIDORFlurry.Instance.pSetEventKeyVal("Buy Item", "SmartBullet");
            RefreshGallery();
            GBNHZshow.Instance.Show("missiontrigger1");
        }
    }
    #region Р’С‹Р±РѕСЂ РѕРґРµР¶РґС‹ РёРіСЂРѕРєР°
    public void SelectItem()// РїРѕРјРµС‡Р°РµС‚ РѕР±СЉРµРєС‚ РјР°РіР°Р·РёРЅР°, РєРѕС‚РѕСЂС‹Р№ РІС‹Р±СЂР°Р» РёРіСЂРѕРє

    {
        // The selection is saved right away, so it is the value LoadPrefs restores on the next
        // Start.
        currentSelectedItem = currentViewedItem;
        PlayerPrefs.SetInt("selectedItem", currentSelectedItem);
        RefreshGallery();
    }

    public void NextItem()
    {
        // Example with maxItems 6: from 5 this goes to 6, which is past 5, so it wraps to 0.
        currentViewedItem++;
        if (currentViewedItem > maxItems-1)
        {
            currentViewedItem = 0;
        }
        // Viewing an owned item selects it. An unowned item is only shown.
        if (items[currentViewedItem].isBought)
            SelectItem();
        RefreshGallery();
    }
    public void PreviousItem()
    {
        currentViewedItem--;
        if (currentViewedItem < 0)
        {
            // From 0 this wraps to maxItems-1, which is 5 with the default of 6.
            currentViewedItem = maxItems-1;
        }
        if (items[currentViewedItem].isBought)
            SelectItem();
        RefreshGallery();
    }
    #endregion 


    #region РћР±РЅРѕРІР»РµРЅРёРµ РѕС‚РѕР±СЂР°Р¶РµРЅРёСЏ РёРЅС‚РµСЂС„РµР№СЃР°
    public void RefreshGallery()// РѕР±РЅРѕРІРёС‚СЊ РёРЅС„Рѕ РїР°РЅРµР»Рё РјР°РіР°Р·РёРЅР°
    {
        itemName.text = items[currentViewedItem].name;
        itemPrice.text = items[currentViewedItem].price.ToString();
        // The camera follows the viewed index, so camera targets line up with items by index.
        itemCameraController.LookAtItem(currentViewedItem);
        ActivateCorrectButton();
        for (int j=0;j< upgradeBars.Length;j++)
        {
          upgradeBars[j].slot.SetSlot(
                                                            upgradeBars[j].curLvl,
                                                            upgradeBars[j].GetPrice()
                                                            , upgradeBars[j].name
                                                         );
            // The upgrade button is hidden once a bar reaches maximumUpgradeLvl; at that level
            // GetPrice still returns a price only if the price array is longer than
            // maximumUpgradeLvl.
            if (upgradeBars[j].curLvl >= maximumUpgradeLvl)
            {
                upgradeBars[j].slot.upgradeButton.SetActive(false);
            }
            else
            {
                upgradeBars[j].slot.upgradeButton.SetActive(true);
            }
        }
        for (int i = 0; i < consumables.Length; i++)
        {
            consumables[i].slot.SetInfo(consumables[i].count, consumables[i].price,consumables[i].name);
        }
    }
    private void ActivateCorrectButton()
    {
        // For an owned item both buttons are hidden. For an unowned one the close button shows.
        if (items[currentViewedItem].isBought)
        {
            buyButton.SetActive(false);
            closeButton.SetActive(false);
        }
        else
        {
           closeButton.SetActive(true); 

            // The buy button shows only when the previous item is owned, so items unlock in order.
            // At index 0 the buy button keeps whatever state it had.
            if (currentViewedItem-1>=0)
            buyButton.SetActive(items[currentViewedItem - 1].isBought);
        }
    }

    #endregion
    /// <summary>
    /// curLvl mirrors the PlayerPrefs key Upgrade{index} and is the index into upgradePrices.
    /// </summary>
    [Serializable]
    public struct UpgradeBars
    {
        public string name;
        public int curLvl, minLvl;
        public UpgradeSlot slot;
        public int[] upgradePrices;
        /// <summary>
        /// With 10 prices, curLvl 0 to 9 returns upgradePrices[curLvl], the price UpgradeLevelUp
        /// charges, and curLvl 10 or more returns 0.
        /// </summary>
        public int GetPrice()
        {
            if (curLvl < upgradePrices.Length)
            {
                return upgradePrices[curLvl];
            }
            else return 0;
        }

    }
    /// <summary>
    /// count mirrors consumables{index} in PlayerPrefs, and slot shows count, price and name.
    /// </summary>
    [Serializable]
  public struct Consumable
    {
        public string name;
        public int price,count;
        public ConsumableSlot slot;
    }
    /// <summary>
    /// isBought mirrors ItemBuyed{index} in PlayerPrefs.
    /// </summary>
    [Serializable]
    public struct Item
    {
        public Texture Texture;
        public string name;
        public int price;
        public bool isBought;
    }
   

}
