/*
 * MonoBehaviour holding leaderboard entry points: OpenPaiHang and ReportScore return false with no
 * other effect, and HandleScoreReported only logs the success flag it receives.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterController : MonoBehaviour
{

    bool GameCenterState = false;
    string userInfo = null;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
		
	}

    private void HandleAuthenticated(bool success)
    {
    }

    public bool OpenPaiHang()
    {
        return false;
    }

    public bool ReportScore(long score, string board)
    {
        return false;
    }

    private void HandleScoreReported(bool success)
    {
        Debug.Log("*** HandleScoreReported: success = " + success);
    }
}
