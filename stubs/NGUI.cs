// Stand-in for the NGUI asset's widgets: only the values the game's scripts set.
using UnityEngine;

public class UIPanel : Component
{
    public float alpha = 1f;
}

public class UILabel : Component
{
    public string text = string.Empty;
}

public class UISprite : Component
{
    public float fillAmount = 1f;
}
