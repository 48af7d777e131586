/*
 * A data row that holds an integer Id with Title and Url strings.
 */
namespace Shared.Database.Game;

public class GdprPartnerLinkDTO : MasterVO
{
    public int Id;
    public string Title;
    public string Url;
}
