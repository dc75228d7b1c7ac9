/*
 * Drives one league's buttons through the shared ElteTia instance: each public action subscribes a
 * handler and sends a request for leagueId, and that handler writes the outcome to txtResult.
 * GetData and GetLeader also send myCount as a string. A successful reward response rebuilds the
 * reward buttons from obvolix.rewardsJson, cloning refRewardBtn and giving each clone this league.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class EachLeaguePlace : MonoBehaviour
{
    public string leagueId = "";
    public Text txtData;
    public ElteTia obvolix;
    public Text txtResult;
    public List<GameObject> RewardBtns;
    public GameObject refRewardBtn;
    public int myCount = 0;
    // Start is called before the first frame update
    void Start()
    {
        RewardBtns = new List<GameObject>();
    }


    public void Join()
    {
        obvolix.OnGetJoinLeagues -= Obvolix_OnGetJoinLeagues;
        obvolix.OnGetJoinLeagues += Obvolix_OnGetJoinLeagues;
        obvolix.JoinLeagues(leagueId);
    }

    private void Obvolix_OnGetJoinLeagues(ElteTia.GetJoinLeagueResult GetJoinLeagueResultResult)
    {
        txtResult.text = GetJoinLeagueResultResult.ToString();   
    }

    public void GetData()
    {
        obvolix.OnGetSavedLeagueDatas -= Obvolix_OnGetSavedLeagueDatas;
        obvolix.OnGetSavedLeagueDatas += Obvolix_OnGetSavedLeagueDatas;
        obvolix.GetLeagueDatas(leagueId, myCount.ToString());
    }


    private void Obvolix_OnGetSavedLeagueDatas(ElteTia.GetSavedLeagueDataResult GetSavedLeagueDataResultResult)
    {
        // The enum result is ignored; the text shown is the JSON string ElteTia holds after the
        // call, whatever the outcome.
        txtResult.text = obvolix.LeagueDatasResultJsonString;
    }

    public void SetData()
    {
        // Integer Random.Range excludes its upper bound, so the score is 1 to 49.
        int randomScore = UnityEngine.Random.Range(1, 50) ;
        Debug.Log(randomScore);
        obvolix.OnSyncLeagueEvent -= Obvolix_OnSyncLeagueChange;
        obvolix.OnSyncLeagueEvent += Obvolix_OnSyncLeagueChange;
        obvolix.SetDataLeague("score", randomScore.ToString(), leagueId, true);
    }

    private void Obvolix_OnSyncLeagueChange(ElteTia.SyncLeagueResults result)
    {
        txtResult.text = "SyncLeagueResults: " +  result.ToString();
    }

    public void GetLeader()
    {
        // Like the other request methods, this unsubscribes before subscribing, so repeated presses
        // do not stack handlers.
        obvolix.OnLeaderLeagueEvent -= Obvolix_OnLeaderLeagueChange;
        obvolix.OnLeaderLeagueEvent += Obvolix_OnLeaderLeagueChange;
        obvolix.GetLeagueLeaderBoard(leagueId, myCount.ToString());
    }
    private void Obvolix_OnLeaderLeagueChange(ElteTia.LeaderResults leaderLeagueResults)
    {
        txtResult.text = "LeaderResults: " + leaderLeagueResults.ToString();
        // Appends the raw leaderboard JSON, read from ElteTia rather than from the event argument.
        txtResult.text = txtResult.text + "\n" + obvolix.LeaderLeagueJsonString;

       
    }

    public void GetReward()
    {
        obvolix.OnRewardEvent -= Obvolix_OnRewardChange;
        obvolix.OnRewardEvent += Obvolix_OnRewardChange;
        obvolix.GetMyRewards(leagueId);
    }

    private void Obvolix_OnRewardChange(ElteTia.RewardResults rewardResults)
    {
        txtResult.text = "RewardResults: " + rewardResults.ToString();
        txtResult.text = txtResult.text + "\n" + obvolix.RewardResultJsonString;

        // Buttons are rebuilt only on success; on any other result the old buttons stay.
        if(rewardResults== ElteTia.RewardResults.success)
        {
            // Earlier clones are destroyed first so a second fetch leaves no duplicates; for
            // example, 3 old buttons and 2 new rewards end with 2.
            for (int i = 0; i < RewardBtns.Count; i++)
            {
                Destroy(RewardBtns[i].gameObject);
            }
            RewardBtns.Clear();
            // With rewardsJson null the list stays empty.
            if (obvolix.rewardsJson!=null)
            {
                for (int i = 0; i < obvolix.rewardsJson.result.Length; i++)
                {
                    Debug.Log(obvolix.rewardsJson.result.Length);
                    // refRewardBtn is a template: each clone is placed under its parent and
                    // activated only after its fields are filled.
                    GameObject g = Instantiate(refRewardBtn);
                    g.transform.parent = refRewardBtn.transform.parent;
                    EachRewardBtn er = g.GetComponent<EachRewardBtn>();
                    er.RewardId = obvolix.rewardsJson.result[i].id;
                    er.txtName.text = er.rewName= obvolix.rewardsJson.result[i].name;
                    er.des= obvolix.rewardsJson.result[i].des;
                    er.logoAdd = obvolix.rewardsJson.result[i].logoAdd;
                    er.rewardName = obvolix.rewardsJson.result[i].rewardName;
                    er.myCount = obvolix.rewardsJson.result[i].myCount;
                    er.kind = obvolix.rewardsJson.result[i].kind;
                    er.flname = obvolix.rewardsJson.result[i].flname;
                    er.leagueCount = obvolix.rewardsJson.result[i].leagueCount;
                    // This back reference lets the button use this league's obvolix, leagueId and
                    // txtResult when claiming.
                    er.myLeague = this;
                    g.SetActive(true);
                    // g.gameObject is g itself, so the list holds the clones destroyed on the next
                    // rebuild.
                    RewardBtns.Add(g.gameObject);
                }
            }
        }
    }
}
