/*
 * Writes a readable status of the database client into outMessage, checked in order: missing
 * client, busy client, then the last error text.
 */
using R218Data;
using HutongGames.PlayMaker;

[ActionCategoryAttribute(ActionCategory.Network)]
[Tooltip("Get DB Access Error")]
public class GetDBError : FsmStateAction
{
    public FsmString outMessage;

    public override void Reset()
    {
        outMessage = null;
    }

    public override void OnEnter()
    {
        if (G.AClient == null)
        {
            outMessage.Value = "G.AClinet==null";
            Finish();
            return;
        }

        if (G.AClient.IsBusy())
        {
            outMessage.Value = "-- BUSY --";
            Finish();
            return;
        }

        // A null or empty error text becomes "no error", so this branch never writes an empty
        // string.
        outMessage.Value = (G.AClient.m_errormsg==null || G.AClient.m_errormsg.Length==0) ? "no error" : G.AClient.m_errormsg;
        Finish();
    }
}
