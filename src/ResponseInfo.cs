using UnityEngine;
using GoogleMobileAds.Common;



/// <summary>
/// Wraps the platform response client and passes every call straight to it.
/// </summary>
public class ResponseInfo
{
    private IResponseInfoClient client;

    public ResponseInfo(IResponseInfoClient client)
    {
        this.client = client;
    }

    /// @brief Gets the name of the class that was used in the mediation ad that loaded the ad.
    ///
    /// @returns The name of the class used in the mediation ad that loaded the ad or null when
    /// an ad was not loaded via mediation.
    public string GetMediationAdapterClassName()
    {
        return client.GetMediationAdapterClassName();
    }

    /// @brief The ID assigned to the response by Google.
    ///
    /// @returns The ID assigned to the response by Google.
    public string GetResponseId()
    {
        return client.GetResponseId();
    }

    public override string ToString()
    {
        // The text comes entirely from the client.
        return client.ToString();
    }
}
