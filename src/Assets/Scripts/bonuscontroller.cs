/*
 * Banks the pending bonus coins and experience into saved prefs, with 100 experience per profile
 * level: 80 + 250 = 330 gives three levels with 30 left. Both bonuses are then reset to 0.
 */
using UnityEngine;

public class bonuscontroller : MonoBehaviour
{
	private const int expPerLevel = 100;

	public void Start2()
	{
		PlayerPrefs.SetInt("mycoins", PlayerPrefs.GetInt("mycoins") + PlayerPrefs.GetInt("bonuscoins"));
		int exp = PlayerPrefs.GetInt("currentpointlevel") + PlayerPrefs.GetInt("bonusexp");
		while (exp >= expPerLevel)
		{
			exp -= expPerLevel;
			PlayerPrefs.SetInt("ProfileLevel", PlayerPrefs.GetInt("ProfileLevel") + 1);
		}
		PlayerPrefs.SetInt("currentpointlevel", exp);
		PlayerPrefs.SetInt("bonuscoins", 0);
		PlayerPrefs.SetInt("bonusexp", 0);
		PlayerPrefs.Save();
	}
}
