/*
 * Holds shared settings for ten levels: two numeric fields and one objective text per level. Every
 * member is a public static field rather than a const, so any code can read or overwrite it at run
 * time. A change lasts until the static state is reloaded.
 */
using UnityEngine;

public static class Constant 
{
	/// <summary>
	/// Each numbered group runs from level 1 to 10 with no array behind it, so code picks the field
	/// by its name.
	/// </summary>
	public static float minLevel1=3;
	public static float minLevel2=3;
	public static float minLevel3=3;
	public static float minLevel4=4;

	public static float minLevel5=4;
	public static float minLevel6=3;
	public static float minLevel7=5;
	public static float minLevel8=3;
	public static float minLevel9=3;
	public static float minLevel10=5;


	/// <summary>
	/// The second numeric group for the same ten levels; levels 5 to 9 all hold 30.
	/// </summary>
	public static float secLevel1=2;
	public static float secLevel2=2;
	public static float secLevel3=1;
	public static float secLevel4=2;

	public static float secLevel5=30;
	public static float secLevel6=30;
	public static float secLevel7=30;
	public static float secLevel8=30;
	public static float secLevel9=30;
	public static float secLevel10=15;
	/// <summary>
	/// Objective texts, one per level, kept as plain strings; editing them changes the text as
	/// stored.
	/// </summary>
	public static string objective1="Always Stay on the road and follow the Arrow Pointer, and park your truck on the filling Station. Avoid your Truck from hitting";
	public static string objective2="Maintan your Fuel for both cars. Drive the Robot Car from Bus Station and load it on Loader Truck,  you may transform into Robot"; 
	public static string objective3= "Drive the Loader Truck Towards Robot Lab to pick the Robots";
	public static string objective4 = "You have to Load Two Robots on the Loader Truck, follow the Arrow pointer to find the loader Truck";
	public static string objective5= "Move your Loaded truck towards filling Station";
	public static string objective6= "Maintain your fuel for both Cars, unLoad the Robot Cars and take them towards Port";
	public static string objective7= "Fuel is full, now take the Robots Loaded Truck towards Port";
	public static string objective8 = "A new generation Robot is ready in the Lab. take it towards its destination ";
	public static string objective9 = "There is your final transportation, mentain the fuel by collecting Fuel Cans and transport the Robots at Port";
	public static string objective10 = "Let's finish the final Work.Control these Robots and take them towards their final destination by following the wayPoints";
}
