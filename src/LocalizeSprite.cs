/*
 * Shows the sprite whose language matches the current I18n language each time the object is
 * enabled; the list needs an entry for that language.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizeSprite : MonoBehaviour {

  [System.Serializable]
  public class SpriteData {
    public string lang;
    public Sprite sprite;
  }

  public List<SpriteData> sprites = new List<SpriteData>();

  void OnEnable()
  {
    SpriteRenderer renderer = GetComponent<SpriteRenderer> ();
    renderer.sprite = sprites.Find (delegate (SpriteData o) {
      return o.lang == I18n.GetCurrentLang();
    }).sprite;
  }
}
