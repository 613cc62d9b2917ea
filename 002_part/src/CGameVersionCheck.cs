using System.Globalization;

/// <summary>
/// Compares app versions written as "x.yy" numbers: "3.01" is older than "3.02".
/// </summary>
public class CGameVersionCheck {
	public enum CHECK_RESULT {
		OLD_VER,
		SAME_VER,
		NEW_VER,
		ERROR
	}

	/// <summary>
	/// OLD_VER when this version is below the server's; ERROR when either is not a number.
	/// </summary>
	public static CHECK_RESULT CheckVersions(string thisVersion, string serverVersion){
		decimal mine, server;
		if(!decimal.TryParse(thisVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out mine)
			|| !decimal.TryParse(serverVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out server)){
			return CHECK_RESULT.ERROR;
		}
		if(mine < server){
			return CHECK_RESULT.OLD_VER;
		}
		return (mine == server) ? CHECK_RESULT.SAME_VER : CHECK_RESULT.NEW_VER;
	}
}
