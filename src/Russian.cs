/*
 * Russian interface strings under the same text ids as the English table, with {0} in share_body
 * taking the store link.
 */
using System.Collections.Generic;

internal class Russian {
  public static Dictionary<string, string> lang = new Dictionary<string, string> {
    { "english", "English" },
    { "russian", "Русский" },
    { "play", "ИГРАТЬ" },
    { "cancel", "ОТМЕНА" },
    { "ok", "ОК" },
    { "share_subject", "Sliding Cube" },
    { "share_body", "Sliding Cube для Android: {0}" },
    { "share_via", "Поделиться через" }
  };
}
