/*
 * Copies the logged-in user's name and ID from the database client into FSM strings, doing nothing
 * while the client is missing, busy or without user info. The name is filtered so only characters
 * in validchars survive, with each other character turned into a question mark.
 */
using R218Data;
using HutongGames.PlayMaker;

[ActionCategoryAttribute(ActionCategory.Network)]
[Tooltip("Get DB UserName")]
public class GetDBUserName : FsmStateAction
{
    public FsmString userName;
    public FsmString userId;

    /// <summary>
    /// Allowed name characters are ASCII letters, digits and the listed symbols; a space is not
    /// among them.
    /// </summary>
    private readonly string validchars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz.?/`{}[]+=-!@#$%^&*";

    public override void Reset()
    {
        userName = null;
    }

    public override void OnEnter()
    {
        if (G.AClient == null)
        {
            Finish();
            return;
        }

        if (G.AClient.IsBusy())
        {
            Finish();
            return;
        }

        if (G.AClient.IsUserInfo())
        {
            string name = G.AClient.GetUserVal(UserKey.NAME);
            name = CheckName(name);
            // An empty result, from a null or empty stored name, falls back to the placeholder
            // prompt; a name made only of invalid characters is not empty and shows as question
            // marks, e.g. two non-ASCII letters become "??".
            if (name == null || name.Length == 0)
            {
                name = "Input your name";
            }
            userName.Value = name;
            userId.Value = G.AClient.GetUserID().ToString();

        }

        Finish();
    }

    private string CheckName(string name)
    {
        // 無効な文字は全て ？ に変更する

        string res = string.Empty;

        if (name != null && name.Length > 0)
        {
            for (int i = 0; i < name.Length; ++i)
            {
                string letter = new string(name[i], 1);
                if (validchars.Contains(letter))
                {
                    res = res + letter;
                }
                else
                {
                    res = res + "?";
                }
            }
        }

        return res;
    }
}
