/*
 * Keeps process-wide game state in static properties: flags for what the UI is busy with, and
 * version numbers for the data sheets and promo assets. Before first use, the static constructor
 * sets IdleInGame true, every other flag false and every version zero. LoadVersionInfo and
 * SaveVersionInfo pass only DataSheetVersion and PromoAssetsVersion through one encrypted file
 * under LocalPath.DataPath. The file holds the two numbers joined by an underscore. The Target
 * versions live only in memory.
 */
using UnityEngine;
using BELRENEXBase;
using UnityExtensions;

public static class GameStatus {
    static GameStatus() {
        IdleInGame = true;
        LoadingScene = false;
        ConnectingFacbook = false;
        InAppPurchasing = false;
        ShowingInterstitial = false;
        RatingApp = false;
        ShowingPopup = false;

        DataSheetVersion = 0;
        PromoAssetsVersion = 0;
        TargetDataSheetVersion = 0;
        TargetPromoAssetsVersion = 0;
        TargetLocalizationVersion = 0;
    }

    public static bool IdleInGame { get; set; }

    public static bool LoadingScene { get; set; }

    public static bool ConnectingFacbook { get; set; }

    public static bool InAppPurchasing { get; set; }

    public static bool ShowingInterstitial { get; set; }

    public static bool RatingApp { get; set; }

    public static bool ShowingPopup { get; set; }

    public static int DataSheetVersion { get; set; }
    public static int PromoAssetsVersion { get; set; }

    public static int TargetDataSheetVersion { get; set; }
    public static int TargetPromoAssetsVersion { get; set; }
    public static int TargetLocalizationVersion { get; set; }

    public static void LoadVersionInfo() {

        if (BELRENEXBaseUtilities.CheckForExists(LocalPath.DataPath, BELRENEXBaseConstants.VersionInfoFileName)) {
            try {
                var json = System.IO.File.ReadAllText(LocalPath.DataPath + BELRENEXBaseConstants.VersionInfoFileName).Decrypt();
                // If the decrypted text is empty, the file is deleted and both versions stay as
                // they were.
                if (json == string.Empty) {
                    System.IO.File.Delete(LocalPath.DataPath + BELRENEXBaseConstants.VersionInfoFileName);
                } else {
                    var arr = json.Trim().Split(new char[] { '_' });
                    // A stored "3_7" sets DataSheetVersion to 3 and PromoAssetsVersion to 7. Bad
                    // text throws into the empty catch, and any value set before the throw is
                    // kept.
                    DataSheetVersion = int.Parse(arr[0]);
                    PromoAssetsVersion = int.Parse(arr[1]);
                }
            } catch {
            }
        }
    }

    public static void SaveVersionInfo() {

        System.IO.Directory.CreateDirectory(LocalPath.DataPath);
        var sw = System.IO.File.CreateText(LocalPath.DataPath + BELRENEXBaseConstants.VersionInfoFileName);
        var data = string.Format("{0}_{1}",DataSheetVersion,PromoAssetsVersion);

        sw.Write(data.Encrypt());
        sw.Close();
    }
}
