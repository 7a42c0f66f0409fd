/*
 * Static store for score, coins and sound settings, backed by PlayerPrefs. High scores are kept
 * per game mode by appending the current mode to the key, and assigning lastScore raises the
 * current mode's stored high score when it is beaten. Coins are one shared balance that purchases
 * lower and bought coins raise through AddCoins. The page id constants are what the controllers
 * pass to PageTransition.
 */
using UnityEngine;

public class TemplateHelpers
{

    public static int lastScore
    {
        get
        {
            return _lastScore;
        }
        set
        {
            _lastScore = value;
            // For example, assigning 12 when the current mode stores 10 raises the stored high
            // score to 12; assigning 8 leaves it at 10.
            if (value > GetHighScore())
            {
                SetHighScore(value);
            }
        }
    }

    private static int _lastScore;

    public const int HOME_PAGE_ID = 0;
    public const int PLAY_PAGE_ID = 1;
    public const int MODE_PAGE_ID = 2;
    public const int SHOP_PAGE_ID = 3;
    public const int GAME_END_PAGE_ID = 4;
    public const int IAP_PAGE_ID = 5;
    
    
    private const string HIGH_SCORE_KEY = "HIGH_SCORE";
    private const string COINS_KEY = "COINS";
    private const string SOUND_KEY = "SOUND";

    public const string IOS_LINK = "https://store.example/apps/ios/slicer-game";
    public const string ANDROID_LINK = "https://store.example/apps/android/slicer-game";
    
    public static int GetHighScore(string mode)
    {
        return PlayerPrefs.GetInt(HIGH_SCORE_KEY + mode, 0);
    }
    
    public static int GetHighScore()
    {
        return GetHighScore(Helpers.GetCurrentMode());
    }

    private static void SetHighScore(int hs)
    {
        PlayerPrefs.SetInt(HIGH_SCORE_KEY + Helpers.GetCurrentMode(), hs);
    }
    
    public static int GetCoins()
    {
        return PlayerPrefs.GetInt(COINS_KEY, 0);
    }
    private static void AddCoins(int coins)
    {
        // The balance is read, changed and written back, so a negative amount subtracts: a balance
        // of 150 followed by ItemPurchased(100) stores 50.
        PlayerPrefs.SetInt(COINS_KEY, coins + GetCoins());
    }

    public static void ItemPurchased(int coins)
    {
        AddCoins(-coins);
    }
    public static void CoinsPurchased(int coins)
    {
        AddCoins(coins);
    }

    public static bool isSoundOn()
    {
        // Sound counts as on when the key was never stored; any stored value other than 1 means
        // off.
        return (PlayerPrefs.GetInt(SOUND_KEY, 1) == 1);
    }

    public static void SetSoundState(bool isOn)
    {
        int on = isOn ? 1 : 0;
        PlayerPrefs.SetInt(SOUND_KEY, on);
    }
    
}
