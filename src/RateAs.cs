/*
 * Runs a five-star rating prompt: a press lights the chosen number of stars, then sends low
 * ratings to a contact email and high ones to the store page. The address comes from the company
 * name, lowercased and space-stripped, looked up in a static table. The stars are reset whenever
 * the object is disabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RateAs : MonoBehaviour
{
	/// <summary>
	/// Every loop here indexes this array and starsOff from 0 to 4, so each needs at least five
	/// elements.
	/// </summary>
	public GameObject[] starsOn;

	public GameObject[] starsOff;

	/// <summary>
	/// Built on first use and shared by all instances; keys are lowercase with spaces removed.
	/// </summary>
	private static Dictionary<string, int> emailIndexByCompany;

	private string email = "contact08@mail.example";
	
	/// <summary>
	/// Resets the display to no stars, so the prompt shows none lit the next time it is enabled.
	/// </summary>
	private void OnDisable()
	{
		for (int i = 0; i < 5; i++)
		{
			starsOn[i].SetActive(false);
			starsOff[i].SetActive(true);
		}
	}

	private void Awake()
	{
		// Stores the address at startup, though RateAsButton calls GetEmail again rather than
		// reading this field.
		email = GetEmail();
	}

	private string GetEmail()
	{
		string text = Application.companyName;
		// Normalizing makes the lookup ignore case, outer whitespace and spaces, so a name that
		// differs from a key only in those resolves to the same address.
		text = text.ToLower().Trim().Replace(" ", string.Empty);
		if (text != null)
		{
			if (emailIndexByCompany == null)
			{
				emailIndexByCompany = new Dictionary<string, int>(18);
				emailIndexByCompany.Add("dorsatix", 0);
				emailIndexByCompany.Add("talnedex", 1);
				emailIndexByCompany.Add("talnelor", 2);
				emailIndexByCompany.Add("dalbevex", 3);
				emailIndexByCompany.Add("fensazo", 4);
				emailIndexByCompany.Add("zendevex", 5);
				emailIndexByCompany.Add("briberio", 6);
				emailIndexByCompany.Add("lanridor", 7);
				emailIndexByCompany.Add("norrotec", 8);
				emailIndexByCompany.Add("fenvivo", 9);
				emailIndexByCompany.Add("valdatix", 10);
				emailIndexByCompany.Add("galnonor", 11);
				emailIndexByCompany.Add("torsavia", 12);
				emailIndexByCompany.Add("branotor", 13);
				emailIndexByCompany.Add("ixsaro", 14);
				emailIndexByCompany.Add("melleto", 15);
				emailIndexByCompany.Add("calrolor", 16);
				emailIndexByCompany.Add("valreza", 17);
			}
			int num;
			// A company name that is not in the table falls through to an empty string.
			if (emailIndexByCompany.TryGetValue(text, out num))
			{
				switch (num)
				{
					case 0:
						return "contact01@mail.example";
					case 1:
						return "contact02@mail.example";
					case 2:
						return "contact03@mail.example";
					case 3:
						return "contact04@mail.example";
					case 4:
						return "contact05@mail.example";
					case 5:
						return "contact06@mail.example";
					case 6:
						return "contact07@mail.example";
					case 7:
						return "contact08@mail.example";
					case 8:
						return "contact09@mail.example";
					case 9:
						return "contact10@mail.example";
					case 10:
						return "contact11@mail.example";
					case 11:
						return "contact12@mail.example";
					case 12:
						return "contact13@mail.example";
					case 13:
						return "contact14@mail.example";
					case 14:
						return "contact15@mail.example";
					case 15:
						return "contact16@mail.example";
					case 16:
						return "contact17@mail.example";
					case 17:
						return "contact18@mail.example";
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// n is the star count, 0 to 5; for example, n = 3 turns stars 0 to 2 on and 3 to 4 off.
	/// </summary>
	public void RateAsButton(int n)
	{
		for (int i = 0; i < n; i++)
		{
			starsOn[i].SetActive(true);
			starsOff[i].SetActive(false);
		}
		for (int j = n; j < 5; j++)
		{
			starsOn[j].SetActive(false);
			starsOff[j].SetActive(true);
		}
		if (Application.companyName != "ValnoNix" && Application.companyName != "ValnoNix")
		{
			// Ratings below 4 open a mail draft with the product name as subject and the rating in
			// the body; 4 or 5 open the store listing.
			if (n < 4)
			{
				Application.OpenURL("mailto:" + GetEmail() + "?subject=" + Application.productName + "&body=I rate this game at " + n);
			}
			else
			{
				Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
			}
		}
		else
		{
			// For this one company name every rating opens the web store page, and no mail is
			// drafted.
			Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier);
		}
	}
}
