/*
 * Decides once, at construction, whether the GDPR flow applies. It lists the partner links from
 * the game database and opens the device mail client with a prefilled contact or data-deletion
 * mail. Both mails carry the app version, company name, local user id and advertising id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PlayerPrefs = UnityEngine.PlayerPrefs;
using System.Net.Mail;
using Shared.Database.Game;

public class GDPRService
{
    public bool IsGDPRTimeZone => _isGDPRTimeZone;

    private List<string> _gdprTimeZoneNames;
    private bool _isGDPRTimeZone;

    public GDPRService()
    {
        _gdprTimeZoneNames = new List<string>(GDPRDefine.TimeZoneNames);
        InitIsGDPRTimeZone();
    }

    private void InitIsGDPRTimeZone()
    {
        // True when the local time zone's display name is not in the list, or when the
        // data-collection choice has never been saved. Example: a listed zone with the key saved
        // gives false. It is computed only in the constructor, so a later save has no effect until
        // a new instance is made.
        _isGDPRTimeZone = !_gdprTimeZoneNames.Exists(name => name.Equals(TimeZoneInfo.Local.DisplayName)) ||
                          (PlayerPrefs.HasKey(GDPRDefine.SetGDPRDataCollectionAllowKey) == false);
    }
    
    public IReadOnlyList<GdprPartnerLinkDTO> GetGDPRPartnerLinks()
    {
        // Returns a new list, so callers can't change the database's collection through it.
        return new List<GdprPartnerLinkDTO>(GameService.Database.GdprPartnerLink.Values);
    }

    /// <summary>
    /// お問い合わせメーラーを開く
    /// </summary>
    public void OpenContactUsMailer()
    {
        var mailAdress = GDPRDefine.PartnerLinkMailAdress;
        var subject = string.Format(GDPRDefine.PartnerLinkMailSubject, Application.version, GDPRDefine.CompanyName);
        var body = string.Format(GDPRDefine.PartnerLinkMailBody, Social.localUser.id, GetIDFA());
        OpenMailer(mailAdress, subject, body);
    }

    public void OpenDeleteAllMyDataMailer()
    {
        var mailAdress = GDPRDefine.PartnerLinkMailAdress;
        var subject = string.Format(GDPRDefine.DeleteAllMyDataMailSubject, Application.version, GDPRDefine.CompanyName);
        var body = string.Format(GDPRDefine.DeleteAllMyDataMailBody, Social.localUser.id, GetIDFA());
        OpenMailer(mailAdress, subject, body);

    }

    private void OpenMailer(string mailAdress, string subject, string body)
    {
        try
        {
            // MailAddress throws on a malformed address; the catch logs the exception and no mail
            // client opens. Subject and body are percent-encoded so that spaces and line breaks
            // survive in the URL.
            var mailAddress = new MailAddress(mailAdress);
            var url =
                $"mailto:{mailAddress}" +
                $"?subject={Uri.EscapeDataString(subject)}" +
                $"&body={Uri.EscapeDataString(body)}"
                ;
            Application.OpenURL(url);
        }catch(Exception e)
        {
            Debug.LogException(e);
        }
    }

    private string GetIDFA()
    {
        return "";
    }
}
