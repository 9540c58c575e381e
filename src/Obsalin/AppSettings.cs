/*
 * Holds settings as mutable properties with defaults: the site address, a phone format and filter,
 * whether to keep only records with a phone, three min/max interval pairs, credentials and URL
 * filters.
 */
namespace Obsalin;

public class AppSettings
{
    /// <summary>The site's root address; the listing is this followed by the category's path.</summary>
    public string BaseUrl { get; set; } = "https://www.yalwa.com.bd/";

    public string PhoneFormat { get; set; } = Module1.SERT("", 0x73528954);

    public string FilterPhoneInitial { get; set; } = Module1.SERT("Ḉ", 0x597F1E39);

    public bool IsSaveOnlyHasPhone { get; set; } = false;

    /// <summary>
    /// Every interval pair defaults to 1 and 5, and nothing here keeps Min at or below Max.
    /// </summary>
    public int IntervalListMin { get; set; } = 1;

    public int IntervalListMax { get; set; } = 5;

    public int IntervalNextPageMin { get; set; } = 1;

    public int IntervalNextPageMax { get; set; } = 5;

    public int IntervalDetailMin { get; set; } = 1;

    public int IntervalDetailMax { get; set; } = 5;
    
    public string Username { get; set; } = "";
    public string Password { get; set; } = "";
    public string FilterUrls { get; set; } = Module1.SERT("", 0x28079DAF);
}
