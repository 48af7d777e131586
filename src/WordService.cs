using System.Linq;

/// <summary>
/// The game's texts by keyword, from the Word master; an unknown keyword is shown as it is.
/// </summary>
public class WordService
{
    public string GetText(string keyword)
    {
        return GameService.Database.Word.Values.FirstOrDefault(e => e.Keyword == keyword)?.Text ?? keyword;
    }
}
