/*
 * Serializable request and response payloads for a backend, each a plain set of public fields.
 * Each request class has a SetValues method that fills its fields in one call. SubsDataParams adds
 * fixed service credentials and the device identifier itself, and SavedData reads the stored
 * mobile number from PlayerPrefs, so callers pass only game or transaction values. SubsButton
 * builds a SubsDataParams and passes it to BackendController.
 */
using UnityEngine;

[System.Serializable]
public class SaveDataParams
{
    public string saveResStat;
    public int coinsCnt;
    public int cnmtcsUnlocked;
    public System.Collections.Generic.List<string> itmsUnlocked;

    /// <summary>
    /// The list is assigned by reference, so later changes to the caller's list are visible here
    /// until the object is serialized.
    /// </summary>
    public void SetValues(string _saveResStat, int _coinsCnt, int _cnmtcsUnlocked, System.Collections.Generic.List<string> _itmsUnlocked)
    {
        saveResStat = _saveResStat;
        coinsCnt = _coinsCnt;
        cnmtcsUnlocked = _cnmtcsUnlocked;
        itmsUnlocked = _itmsUnlocked;
    }

    public void SetLocalSaveValues()
    {

    }
}

[System.Serializable]
public class SubsDataParams
{
    public string mobileNumber;
    public string deviceId;
    public string password;
    public string sID;
    public string transType;
    public string code;
    public string resend;

    /// <summary>
    /// The caller supplies only four values. password and sID are fixed strings, and deviceId is
    /// read from SystemInfo.deviceUniqueIdentifier when this runs.
    /// </summary>
    public void SetValues(string _mobileNumber, string _transType, string _code, string _resend)
    {
        mobileNumber = _mobileNumber;
        password = "YOUR_SERVICE_PASSWORD";
        sID = "YOUR_SERVICE_ID";
        transType = _transType;
        code = _code;
        resend = _resend;
        deviceId = SystemInfo.deviceUniqueIdentifier;
    }
}

[System.Serializable]
public class JSPCallParams
{
    public string mobileNumber;
    public string password;
    public string sID;
    public string transType;
    public string code;
    public string resend;
    public string deviceIdentifier;
    public string hardCurCount;
    public string mode;

    /// <summary>
    /// Unlike SubsDataParams, every field comes from the caller, including the credentials and
    /// device identifier. hardCurCount is carried as a string.
    /// </summary>
    public void SetValues(string mobileNumber, string password, string sID, string transType,
        string code, string resend, string deviceIdentifier, string hardCurCount, string mode)
    {
        this.mobileNumber = mobileNumber;
        this.password = password;
        this.sID = sID;
        this.transType = transType;
        this.code = code;
        this.resend = resend;
        this.deviceIdentifier = deviceIdentifier;
        this.hardCurCount = hardCurCount;
        this.mode = mode;
    }
}

[System.Serializable]
public class SavedData
{
    public string responseStat;
    public string userMIN;
    public string deviceIdentifier;
    public int coinsCnt;
    public int cnmtcsUnlocked;
    public System.Collections.Generic.List<string> itmsUnlocked;

    public void SetValues(string _responseStat, int _coinsCnt, int _cnmtcsUnlocked, System.Collections.Generic.List<string> _itmsUnlocked)
    {
        deviceIdentifier = SystemInfo.deviceUniqueIdentifier;
        responseStat = _responseStat;
        // When no number has been stored under "UserMobileNumber", PlayerPrefs.GetString returns
        // an empty string, not null.
        userMIN = PlayerPrefs.GetString("UserMobileNumber");
        coinsCnt = _coinsCnt;
        cnmtcsUnlocked = _cnmtcsUnlocked;
        itmsUnlocked = _itmsUnlocked;
    }

    public void SetLocalSaveValues()
    {

    }
}

[System.Serializable]
public class ServerResponse
{
    /// <summary>
    /// Every field is a string, including gemReward, so any numeric use needs parsing by the
    /// reader.
    /// </summary>
    public string saveResStat;
    public string transType;
    public string gemReward;
    public string subsResStat;
}
