/*
 * Serializable sprite and label pair, assignable together in the Inspector.
 */
using System;

[Serializable]
public class ReWardSpriteAndLable {
    public UISprite sprite;
    public UILabel lable;

}
