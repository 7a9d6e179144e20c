/*
 * A StatAbility subclass whose only addition is an empty private Prices method.
 */
using UnityEngine;
using SBHWtaHENM;

public class AdvertismentAbility : StatAbility 
{
	
	
	void Prices ()
	{
	  
	}
}
