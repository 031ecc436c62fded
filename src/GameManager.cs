using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This struct contains all added values for certain skill
/// </summary>
[System.Serializable]
public struct AddSkillValues
{
    /// <summary>
    /// how many health the player will gain
    /// </summary>
    public int Health;

    /// <summary>
    /// how much the player will contribute damage
    /// </summary>
    public int Damage;

    /// <summary>
    /// how fast the player will be
    /// </summary>
    public float Speed;

    /// <summary>
    /// the with of picking up coin, the player can enhance
    /// </summary>
    public float magnetRange;

    /// <summary>
    /// the tilt of pulling the coin, if this value is smaller, the coin doesnt necessarily go to the player right away.
    /// </summary>
    public float magnetIntensity;
}


/// <summary>
/// The NONE entries come first in each enum, so a default or unset field reads as NONE.
/// </summary>
public enum MAINMENU_BUTTON_TYPE
{
    BUTTON_TYPE_NONE,
    BUTTON_TYPE_START,
    BUTTON_TYPE_OPTIONS,
    BUTTON_TYPE_EXIT
}
public enum PAUSEMENU_BUTTON_TYPE
{
    BUTTON_TYPE_NONE,
    BUTTON_TYPE_RESUME,
    BUTTON_TYPE_EXIT
}
public enum SKILLMENU_BUTTON_TYPE
{
	BUTTON_TYPE_NONE,
	BUTTON_TYPE_HEALTH,
	BUTTON_TYPE_SPEED,
	BUTTON_TYPE_MAGNET,
	BUTTON_TYPE_DAMAGE,
	BUTTON_TYPE_START
}
/// <summary>
/// Base price per skill; Speed and Magnet costs are ints even though their upgrade amounts in
/// AddSkillValues are floats.
/// </summary>
[System.Serializable]
public struct SkillCosts
{
	public int Health;

	public int Damage;

	public int Speed;

	public int Magnet;
}

/// <summary>
/// this struct is storing how much coin has to pay for each skill,
/// when skilled get upgraded
/// </summary>
[System.Serializable]
public struct SurchargeSkillCosts
{
	/// <summary>
	/// The surcharge skill costs how much money you have to
	/// pay when it leveled up.
	/// </summary>
	public int Health;

	/// <summary>
	/// Damage costs surcharge
	/// </summary>
	public int Damage;

	/// <summary>
	/// Speed costs surcharge
	/// </summary>
	public int Speed;

	/// <summary>
	/// Magnet costs surcharge.
	/// </summary>
	public int Magnet;
}

/// <summary>
/// The two arrays are parallel: numEnemies[i] is how many of sortOfEnemies[i] the wave spawns, so
/// both need the same length.
/// </summary>
[System.Serializable]
public struct WaveSettings
{
	/// <summary>
	/// Two prefabs with counts 3 and 5 make an eight-enemy wave.
	/// </summary>
	public GameObject[] sortOfEnemies;
	public int[] numEnemies;
}
