/*
 * Plays a frame animation on an NGUI UI2DSprite by slicing one texture from an asset bundle into
 * side-by-side sprites. Start loads the texture, cuts one sprite per entry in frames, then calls
 * Play. Update advances frameIndex once the due time in mUpdate passes. UpdateSprite shows the
 * current sprite and sets the next due time one frame period ahead. A negative framerate plays
 * backwards, zero holds the current frame, and disabling the component is how playback pauses or
 * stops.
 */
using UnityEngine;
using UnityHelper.AssetBundles;

public class UI2DSpriteAnimationAssetBundles : MonoBehaviour
{
    [SerializeField]
    protected int framerate = 20;
    public bool ignoreTimeScale = true;
    public bool loop = true;
    public string assetBundleName;
    public string assetName;
    public float width;
    public int frameIndex;
    public string[] frames;
    private UI2DSprite mNguiSprite;
    private float mUpdate;
    private Sprite[] sprites;

    public bool isPlaying
    {
        get
        {
            return base.enabled;
        }
    }

    public int framesPerSecond
    {
        get
        {
            return this.framerate;
        }
        set
        {
            this.framerate = value;
        }
    }

    public void Play()
    {
        if ((this.frames != null) && (this.frames.Length > 0))
        {
            if (!base.enabled && !this.loop)
            {
                // A non-looping run that stopped at its end restarts from the first frame, or from
                // the last frame when playing backwards, so Play does not stop again at once.
                int nextIndex = (this.framerate <= 0) ? (this.frameIndex - 1) : (this.frameIndex + 1);
                if ((nextIndex < 0) || (nextIndex >= this.frames.Length))
                {
                    this.frameIndex = (this.framerate >= 0) ? 0 : (this.frames.Length - 1);
                }
            }
            base.enabled = true;
            this.UpdateSprite();
        }
    }

    public void Pause()
    {
        base.enabled = false;
    }

    public void ResetToBeginning()
    {
        this.frameIndex = (this.framerate >= 0) ? 0 : (this.frames.Length - 1);
        this.UpdateSprite();
    }

    private void Start()
    {
        var texture = AssetBundleManagerExtensions.LoadAsset<Texture2D>(this.assetBundleName, this.assetName);
        if (texture != null)
        {
            this.sprites = new Sprite[frames.Length];
            for (var i = 0; i < this.sprites.Length; ++i)
            {
                // Each sprite is a 46-pixel-wide slice at x = width * i with full texture height;
                // for example, width 46 puts frame 2 at x 92. The pivot is centred, at 100 pixels
                // per unit.
                this.sprites[i] = Sprite.Create(texture, new Rect(width * i, 0, 46, texture.height), new Vector2(0.5f, 0.5f), 100, 1, SpriteMeshType.Tight);
            }
        }
        this.Play();
    }

    private void Update()
    {
        if ((this.frames == null) || (this.frames.Length == 0))
        {
            base.enabled = false;
        }
        else if (this.framerate != 0)
        {
            float time = this.ignoreTimeScale ? RealTime.time : Time.time;
            // mUpdate is the time the next frame is due, and UpdateSprite sets it.
            if (this.mUpdate < time)
            {
                this.mUpdate = time;
                int nextIndex = (this.framerate <= 0) ? (this.frameIndex - 1) : (this.frameIndex + 1);
                if (!this.loop)
                {
                    if ((nextIndex < 0) || (nextIndex >= this.frames.Length))
                    {
                        base.enabled = false;
                        return;
                    }
                }
                // RepeatIndex wraps the index into range for looping; for example, index 5 with 5
                // frames becomes 0, and -1 becomes 4.
                this.frameIndex = NGUIMath.RepeatIndex(nextIndex, this.frames.Length);
                this.UpdateSprite();
            }
        }
    }

    private void UpdateSprite()
    {
        if (this.mNguiSprite == null)
        {
            // The sprite component is looked up on first use; without one, the animation disables
            // itself.
            this.mNguiSprite = base.GetComponent<UI2DSprite>();
            if (this.mNguiSprite == null)
            {
                base.enabled = false;
                return;
            }
        }
        float time = this.ignoreTimeScale ? RealTime.time : Time.time;
        if (this.framerate != 0)
        {
            // Abs gives reverse playback the same timing; for example, framerate -20 gives a 0.05
            // second step.
            this.mUpdate = time + Mathf.Abs((float)(1f / ((float)this.framerate)));
        }
        // If the texture failed to load, sprites stays null and no frame is shown.
        if ((this.mNguiSprite != null) && (this.sprites != null))
        {
            this.mNguiSprite.nextSprite = this.sprites[frameIndex];
        }
    }
}
