using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Offers a rewarded video after a claim; watching it to the end grants the same awards again.
/// </summary>
public class ViewAdvForDouble : MonoBehaviour
{
    const string placementId = "rewardedVideo";

    public void CheckHasAdv(List<AwardType> awtypes, List<int> awards, SDKEventType eventType, object param)
    {
        if (!Advertisement.IsReady(placementId))
        {
            return;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = result => {
            if (result == ShowResult.Finished)
            {
                GameDataManager.ReceiveAwards(awtypes, awards);
                UmengTrack.Track(UmengTrack.TRACK_ID.WatchVedio, (int)eventType, string.Empty, string.Empty, 0f, 0f);
            }
        };
        Advertisement.Show(placementId, options);
    }
}
