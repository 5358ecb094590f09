/*
 * One promoted game entry: its name, icon sprite and two store links.
 */
using UnityEngine;


public class TuiJianData
{
    public string gameName;
    public Sprite gameIcon;
    public string appstoreUrl;
    public string androidUrl;
}
