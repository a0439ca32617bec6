/*
 * Opens external pages from UI buttons, choosing each URL by the application's company name.
 * OpenPolicy uses the URL from GBNHZinit.GetUrlPolicy when it has at least 10 characters.
 * Otherwise it maps the space-stripped company name, through a lazily built static table, to one
 * of 26 fixed policy pages. OpenGameURL opens either this app's own store listing or, when
 * isMoreGames is set, the publisher's developer page, found by testing the company name against a
 * chain of comparisons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BtnUrl : MonoBehaviour
{
	/// <summary>
	/// Set per button: false opens this app's own listing, true opens the publisher's developer
	/// page.
	/// </summary>
	public bool isMoreGames;

	/// <summary>
	/// Static, so the table is built on the first OpenPolicy call and shared by every instance
	/// after that; keys are company names with spaces removed.
	/// </summary>
	private static Dictionary<string, int> policyIndexByCompany;

	public void OpenPolicy()
	{
		// Expects a non-null string. A result shorter than 10 characters is replaced from the
		// table below: a 9-character result falls back, while a 10-character one is opened as
		// returned.
		string text = GBNHZinit.GetUrlPolicy();
		if (text.Length < 10)
		{
			// Removing spaces before the lookup lets a company name written with spaces match the
			// key written without them.
			string company = Application.companyName.Replace(" ", string.Empty);
			if (company != null)
			{
				if (policyIndexByCompany == null)
				{
					// Capacity 26 matches the entries added, and the index values 0 to 25 line up
					// with the switch cases below.
					policyIndexByCompany = new Dictionary<string, int>(26);
					policyIndexByCompany.Add("DorsaTix", 0);
					policyIndexByCompany.Add("TalneDex", 1);
					policyIndexByCompany.Add("LANRIDOR", 2);
					policyIndexByCompany.Add("DalbeVex", 3);
					policyIndexByCompany.Add("TalneLor", 4);
					policyIndexByCompany.Add("FensaZo", 5);
					policyIndexByCompany.Add("BribeRio", 6);
					policyIndexByCompany.Add("ZendeVex", 7);
					policyIndexByCompany.Add("NorroTec", 8);
					policyIndexByCompany.Add("FenviVo", 9);
					policyIndexByCompany.Add("ValdaTix", 10);
					policyIndexByCompany.Add("GalnoNor", 11);
					policyIndexByCompany.Add("TorsaVia", 12);
					policyIndexByCompany.Add("BranoTor", 13);
					policyIndexByCompany.Add("MelleTo", 14);
					policyIndexByCompany.Add("IxsaRo", 15);
					policyIndexByCompany.Add("ValreZa", 16);
					policyIndexByCompany.Add("CalroLor", 17);
					policyIndexByCompany.Add("TorroVik", 18);
					policyIndexByCompany.Add("CalmeVex", 19);
					policyIndexByCompany.Add("EvveNor", 20);
					policyIndexByCompany.Add("QuasaTo", 21);
					policyIndexByCompany.Add("MelveVan", 22);
					policyIndexByCompany.Add("LannoVex", 23);
					policyIndexByCompany.Add("BranoNex", 24);
					policyIndexByCompany.Add("DraleVan", 25);
				}
				int num;
				// An unknown name leaves text as GetUrlPolicy returned it, so the short value is
				// still passed to OpenURL.
				if (policyIndexByCompany.TryGetValue(company, out num))
				{
					// Lookup goes from name to index to URL. Changing a URL means editing the case
					// for that name's index; adding a name needs both a new dictionary entry and a
					// new case.
					switch (num)
					{
						case 0:
							text = "https://publisher01.example/privacy-policy";
							break;
						case 1:
							text = "http://publisher02.example/privacy-policy";
							break;
						case 2:
							text = "http://publisher03.example/privacy-policy";
							break;
						case 3:
							text = "http://publisher04.example/privacy-policy";
							break;
						case 4:
							text = "http://publisher05.example/privacy-policy";
							break;
						case 5:
							text = "http://publisher06.example/privacy-policy";
							break;
						case 6:
							text = "https://publisher07.example/privacy-policy";
							break;
						case 7:
							text = "https://publisher08.example/privacy-policy";
							break;
						case 8:
							text = "https://publisher09.example/privacy-policy";
							break;
						case 9:
							text = "https://publisher10.example/privacy-policy";
							break;
						case 10:
							text = "https://publisher11.example/privacy-policy";
							break;
						case 11:
							text = "https://publisher12.example/privacy-policy";
							break;
						case 12:
							text = "https://publisher13.example/privacy-policy";
							break;
						case 13:
							text = "https://publisher14.example/privacy-policy";
							break;
						case 14:
							text = "https://publisher15.example/privacy-policy";
							break;
						case 15:
							text = "https://publisher16.example/privacy-policy";
							break;
						case 16:
							text = "https://publisher17.example/privacy-policy";
							break;
						case 17:
							text = "https://publisher18.example/privacy-policy";
							break;
						case 18:
							text = "https://publisher19.example/privacy-policy";
							break;
						case 19:
							text = "https://publisher20.example/privacy-policy";
							break;
						case 20:
							text = "https://publisher21.example/privacy-policy";
							break;
						case 21:
							text = "https://publisher22.example/privacy-policy";
							break;
						case 22:
							text = "https://publisher23.example/privacy-policy";
							break;
						case 23:
							text = "https://publisher24.example/privacy-policy";
							break;
						case 24:
							text = "https://publisher25.example/privacy-policy";
							break;
						case 25:
							text = "https://publisher26.example/privacy-policy";
							break;
					}
				}
			}
		}
		// Runs on every path, including when no table entry matched.
		Application.OpenURL(text);
	}

	public void OpenGameURL()
	{
		if (!isMoreGames)
		{
			// This own-listing check compares the company name exactly as set, without removing
			// spaces, unlike the other comparisons in this class.
			if (Application.companyName != "ValnoNix" && Application.companyName != "ValnoNix")
			{
				Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
			}
			else
			{
				// This one company name gets a web store URL keyed by the bundle identifier
				// instead.
				Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier);
			}
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "ValnoNix")
		{
			// The more-games branches are tested in order and the first match wins; a name that
			// matches none opens nothing. This chain keeps its own list of names, separate from
			// policyIndexByCompany.
			Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Amazing%203D%20Games&node=2350149011");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "FensaZo")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=FensaZo");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "TalneDex")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=TalneDex");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "DalbeVex")
		{
			// In several of these URLs the id parameter is a display name that differs from the
			// matched company name, with spaces encoded as %20 or +.
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Trigger%20Team");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "LANRIDOR")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=LANRIDOR,+Llc");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "DorsaTix")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=DorsaTix");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "TalneLor")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=TalneLor");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "ZendeVex")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=ZendeVex");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "BribeRio" ||
		         Application.companyName.Replace(" ", string.Empty) == "ValdaBex")
		{
			// Two company names share this developer page.
			Application.OpenURL("https://play.google.com/store/apps/developer?id=BribeRio");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "NorroTec")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=NorroTec");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "ValdaTix")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Cartoon+World+Games");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "FenviVo")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Big%20Mad%20Games");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "GalnoNor")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Pixel%20Island");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "TorsaVia")
		{
			// This page and the next are addressed by a numeric dev id rather than by a developer
			// name.
			Application.OpenURL("https://play.google.com/store/apps/dev?id=7778566107506675825");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "BranoTor")
		{
			Application.OpenURL("https://play.google.com/store/apps/dev?id=8085854284522946035");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "IxdaLix")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Fair+Casino+Games");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "IxsaRo")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Wild%20Animals%20Life");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "CalroLor")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Go%20Reality");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "MelleTo")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Life%20Sim%20Games");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "TorroVik")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=TorroVik");
		}
		else if (Application.companyName.Replace(" ", string.Empty) == "ValreZa")
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Virtual%203D%20Worlds");
		}
	}
}
