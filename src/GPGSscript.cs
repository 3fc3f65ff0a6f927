/*
 * Activates the Google Play Games platform on start, signs the local user in, and records the
 * result in bLogin. The leaderboard button checks bLogin before trying to sign in again. The score
 * it reports is the world's total gold, and the leaderboard opens from the report callback.
 */
using System;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.SavedGame;

public class GPGSscript : Singleton<GPGSscript> {
    private static GooglePlayGames.BasicApi.PlayGamesClientConfiguration _GPGConfig;
    // Start is called before the first frame update
    private void Start() {
        GPGSscript.GetInstance.InitializeGPGS();
        GPGSscript.GetInstance.LoginGPGS();
    }
    public bool bLogin
    {
        get;set;
    }
    public void InitializeGPGS() {
        bLogin = false;
        PlayGamesPlatform.Activate();
    }

    public void LoginGPGS() {
        if(!Social.localUser.authenticated) {
            // Authentication finishes later, and bLogin stays false until LoginCallBackGPGS
            // receives the result.
            Social.localUser.Authenticate(LoginCallBackGPGS);
        }
    }
    public void LoginCallBackGPGS(bool result) {
        bLogin = result;
    }

    public void btn_ShowRank() {
        if(GPGSscript.GetInstance.bLogin) {
            ShowLeaderboardUI();
        }
        else {
            Social.localUser.Authenticate((bool success)=> {
                GPGSscript.GetInstance.LoginCallBackGPGS(success);
                if(success)
                    ShowLeaderboardUI();
            });
        }
    }

    public void Achievement(string achievement_name) {
        // Reports 100 percent progress, so the achievement is completed in a single call; the
        // result is ignored.
        Social.ReportProgress(achievement_name, 100.0f, (bool success)=>{});
    }

    public void ShowLeaderboardUI() {
        
        Social.ReportScore(h.script._world.totalgold, "YOUR_LEADERBOARD_ID", success => {
            // The leaderboard opens whether or not the score report succeeded.
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");});
    }
    public void ShowAchievementUI() {
        if(Social.localUser.authenticated.Equals(false)) {
            Social.localUser.Authenticate((bool success)=> {
                if(success)
                    Social.ShowAchievementsUI();
            });
            return;
        }

        Social.ShowAchievementsUI();
    }
}
