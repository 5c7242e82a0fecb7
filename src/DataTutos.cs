using UnityEngine;
using System;
using System.Collections.Generic;

// This script defines a lookup structure that stores tutorial ids. It provide
// methods for language sensitive tutorial title and description fetchs.
public static class DataTutos
{
	// SYSTEM ==================================================================
	
	// Variables -----------------------------------------------
	private static readonly List<string> _tutos;
	
	
	// Constructor ---------------------------------------------
	static DataTutos()
	{
		// Lookups use List.Contains, a linear scan with exact text matching. The order of the
		// entries is not used by the methods below.
		_tutos = new List<string>()
		{
			"TUTO_PLANE",
			"TUTO_LIBRARY",
			"TUTO_EXPLORATION",
			"TUTO_NEXT",
			"TUTO_CRAFT",
			"TUTO_WORKSHOP",
			"TUTO_NEW_CRAFT",
			"TUTO_WATER",
			"TUTO_FIRECAMP",
			"TUTO_ITEMS",
			"TUTO_MAP",
			"TUTO_NIGHT",
			"TUTO_FOOD",
			"TUTO_FIRE_INTENSITY",
			"Q001"
		};
	}
	// =========================================================================
	
	
	// INTERNAL METHODS ========================================================
	
	// Returns whether a provided tutorial id matches an existing one.
	public static bool TutoExist(string id)
	{
		// Null and empty IDs are rejected before the list is scanned.
		return(!string.IsNullOrEmpty(id) && _tutos.Contains(id));
	}
	// Returns the name of a tutorial (to be displayed as title) depending on its ID.
	public static string GetTutoTitle(string id)
	{
		// Unknown IDs return a fixed marker string rather than asking Localization for a key that
		// was never defined.
		if(!TutoExist(id))
			return("404_TUTO_NOT_FOUND");
		return Localization.Get("Tuto_Title_"+id);
	}
	// Returns the description of a tutorial (to be displayed i-game) depending on its ID.
	public static string GetTutoDesc(string id)
	{
		if(!TutoExist(id))
			return("404_TUTO_NOT_FOUND");
		return Localization.Get("Tuto_Desc_"+id);
	}
	// Returns a possible special section of a tutorial (to be displayed in the loading
	// screen as important info), using its ID.
	public static string GetTutoImportant(string id)
	{
		if(!TutoExist(id))
			return("404_TUTO_NOT_FOUND");
		return Localization.Get("Tuto_Important_"+id);
	}
	// =========================================================================
}
