using System.IO;
using UnityEngine;

/// <summary>
/// The build's settings, read from GRGameSettings.json beside the game (streaming assets).
/// An empty MasterUrl means the master data shipped with the game is used.
/// </summary>
public class GRGameSettings
{
    private static GRGameSettings _instance;

    public static GRGameSettings Instance
    {
        get
        {
            if (_instance == null)
            {
                var path = Path.Combine(Application.streamingAssetsPath, "GRGameSettings.json");
                _instance = File.Exists(path)
                    ? System.Text.Json.JsonSerializer.Deserialize<GRGameSettings>(File.ReadAllText(path), new System.Text.Json.JsonSerializerOptions { IncludeFields = true })
                    : new GRGameSettings();
            }
            return _instance;
        }
    }

    public string MasterUrl = "";
    public string TermsOfUseUrl = "";
    public string PrivacyPolicyUrl = "";
    public string RealBaseUrl = "";
}
