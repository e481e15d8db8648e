// The player's country (flag index).
public class CountryManager
{
    public const int countryCount = 10;
    public static int selectIndex;
}
