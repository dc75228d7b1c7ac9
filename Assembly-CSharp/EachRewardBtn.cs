using UnityEngine;
using UnityEngine.UI;

public class EachRewardBtn : MonoBehaviour
{
    public EachLeaguePlace myLeague;
    public Text txtName;

    public string RewardId;
    public string rewName;
    public string des;
    public string logoAdd;
    public string rewardName;
    public string myCount;
    public string kind;
    public string flname;
    public string leagueCount;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SetReward() 
    {
        // The subscription is removed on success, GetBefore and Fail, and is never made twice, so
        // a retry or a second press runs the handler once.
        myLeague.obvolix.OnSetRewardEvent -= Obvolix_OnSetRewardChange;
        myLeague.obvolix.OnSetRewardEvent += Obvolix_OnSetRewardChange;
        myLeague.obvolix.SetReward(RewardId,myLeague.leagueId,leagueCount);
    }

    private void Obvolix_OnSetRewardChange(ElteTia.SetRewardResults SetRewardResults)
    {
        myLeague.txtResult.text = "SetRewardResults: " + SetRewardResults.ToString();
        switch (SetRewardResults)
        {
            case ElteTia.SetRewardResults.success:

                myLeague.obvolix.OnSetRewardEvent -= Obvolix_OnSetRewardChange;
                // kind and myCount must be numeric strings; int.Parse and float.Parse throw on
                // anything else, including null.
                if (int.Parse(kind)>=0)
                {
                    string myFl = myLeague.obvolix.GetData(flname);
                    float fl = 0;
                    // "none" from GetData means no value is stored yet, so the sum starts from
                    // zero. For example, a stored "3" plus a count of "2" is saved as "5".
                    if (myFl != "none")
                    {
                        fl = float.Parse(myFl);
                    }
                    fl = fl + float.Parse(myCount);
                    myLeague.obvolix.SetData(flname,fl.ToString(), ElteTia.SyncType.Sync);
                }
                break;
            case ElteTia.SetRewardResults.GetBefore:
                myLeague.obvolix.OnSetRewardEvent -= Obvolix_OnSetRewardChange;
                //more than one times insert
                break;
            case ElteTia.SetRewardResults.Fail:
                myLeague.obvolix.OnSetRewardEvent -= Obvolix_OnSetRewardChange;
                break;
        }
    }
}
