/*
 * English interface strings keyed by text id; the {0} in share_body is filled with the store link
 * when sharing.
 */
using System.Collections.Generic;

internal class English {
  public static Dictionary<string, string> lang = new Dictionary<string, string> {
    { "english", "English" },
    { "russian", "Русский" },
    { "play", "PLAY" },
    { "cancel", "CANCEL" },
    { "ok", "OK" },
    { "share_subject", "Sliding Cube" },
    { "share_body", "Sliding Cube for Android: {0}" },
    { "share_via", "Share Via" }
  };
}
