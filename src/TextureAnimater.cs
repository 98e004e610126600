/*
 * Animates this object's material with a Sprite: Start builds one from the inspector fields, and
 * each Update advances it and copies its rect into the main texture offset and scale.
 */
using UnityEngine;

public class TextureAnimater : MonoBehaviour
{
    private Sprite anim;    // animation type

    private float _ListTimer;
    public int collumnCount = 1;
    public int rowCount = 1;
    public Sprite.playDirection playDirection = Sprite.playDirection.FORWARD;
    public int startFrame = 1;
    public Vector2 offstetXY;

    public Sprite.playType playType = Sprite.playType.STOP;
    private void Start()
    {
        anim = ScriptableObject.CreateInstance("Sprite") as Sprite;
        // The names cross over: collumnCount becomes the cells per row and rowCount the number of
        // rows, so a collumnCount of 4 makes each cell 0.25 wide.
        anim._sprite_data._columncount = rowCount;
        anim._sprite_data._rowcount = collumnCount;
        anim._sprite_data._direction = playDirection;
        anim._sprite_data._frame = startFrame;
        anim._sprite_data._playdelay = playDelay;
        anim._sprite_data._playtype = playType;
        anim.Init(anim._sprite_data);
    }
    public float playDelay = 1f;

    void Update()
    {
        // Written every frame, so changing startFrame at runtime picks the shown cell in FRAME
        // mode; frames count from 0, so the default of 1 is the second cell.
        anim._sprite_data._frame = startFrame;
        anim.UpdateSprite();
        Vector2 dimXY = new Vector2(anim.DrawSprite().width, anim.DrawSprite().height);
        Vector2 offsetXY = new Vector2(anim.DrawSprite().x, anim.DrawSprite().y);
        this.offstetXY = offsetXY;
        renderer.material.mainTextureOffset = offsetXY;
        renderer.material.mainTextureScale = dimXY;
    }
}
