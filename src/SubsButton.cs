/*
 * Sends a mobile-number registration request. Submit builds a SubsDataParams from the label text
 * and passes it to BackendController with a null second argument.
 */
using UnityEngine;

public class SubsButton : MonoBehaviour
{
    public UILabel mobileNoLabel;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public enum SubmissionType
    {
        REGISTRATION,
        VERIFICATION
    }

    public void Submit(SubmissionType type)
    {
        switch (type)
        {
            // Only REGISTRATION has a case; VERIFICATION matches nothing and sends no request.
            case SubmissionType.REGISTRATION:

                SubsDataParams subsData = new SubsDataParams();
                // The number is trimmed of surrounding whitespace. transType "1" and the literal
                // code and resend strings are passed as given.
                subsData.SetValues(mobileNoLabel.text.Trim(), "1", "code", "resend");

                BackendController.Instance.Serialize(subsData, null);

            break;
        }
    }
}
