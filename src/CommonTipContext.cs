/*
 * Holds the settings for the common tip dialog and publishes the newest one through the static
 * Instance, which CommonTipView reads instead of the context it is handed.
 */
using ZendaRa;

public class CommonTipContext : BaseContext
{
    public static CommonTipContext Instance;
    public string textKey;
    public bool isWatchAds;
    public bool isEndlessAccounts;
    public bool isBuyDiamond;

    public CommonTipContext(string textKey, bool isWatchAds = false, bool isEndlessAccounts = false,
        bool isBuyDiamond = false) :
        base(new UIType("View/Common/CommonTipView"))
    {
        Instance = this;
        this.textKey = textKey;
        this.isWatchAds = isWatchAds;
        this.isBuyDiamond = isBuyDiamond;
        this.isEndlessAccounts = isEndlessAccounts;
    }
}
