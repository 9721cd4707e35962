/*
 * Drives the player character: it snaps the character between two fixed horizontal positions
 * according to static left/right flags, and marks death when it collides with an object tagged
 * "tree_die". On the frame death is seen, it runs a one-time sequence: it shows the game-over
 * interstitial, fills the score and best labels, hides the sprite, plays the fail sound and spawns
 * two marker objects. Other code can set the static flags and read the shared Animator. Escape
 * shows the back-to-menu interstitial once, and that ad's failure or dismissal loads the Menu
 * scene.
 */
using UnityEngine;
using SDK.Common;
using SDK.Api;
using System;
public class Play : MonoBehaviour
{
    public static bool left;
    public static bool right;
    public static bool check_die;
    public static bool first;
    public GameObject throwwood;
    public GameObject gameover;
    public GameObject rip;
    public GameObject rip1;
    UILabel lbscore;
    UILabel lbbest;
    public AudioClip fail;
    public AudioClip newbess;
    public static Animator anim;

    #region SDK
    /// <summary>
    /// Latch for the death sequence: Start sets it true and Update clears it, so the sequence runs
    /// only once while check_die stays true.
    /// </summary>
    bool ckeck_rip;
    InterstitialAdControl interAdControl;
    AndroidJavaObject intersAdsBackToMenu;
    Boolean isShowBackToMenu;
    AndroidJavaObject intersAdsGameOver;
    #endregion
    void Start()
    {
        startsdk();
        ckeck_rip = true;

        // Static flags outlive a scene reload, so Start resets them; right = true puts the player
        // on the right side first.
        left = false;
        right = true;
        check_die = false;
        gameover = GameObject.FindGameObjectWithTag("gameover");
        anim = GetComponent<Animator>();
        lbscore = GameObject.FindGameObjectWithTag("nguiscore").GetComponent<UILabel>();
        lbbest = GameObject.FindGameObjectWithTag("nguibest").GetComponent<UILabel>();
     }

    public void startsdk()
    {
        interAdControl = new InterstitialAdControl();
        interAdControl.setAdListener();
        interAdControl.AdOpened += HandleAdOpened;
        interAdControl.AdFailed += HandleAdFailed;
        interAdControl.AdDismissed += HandleAdDismissed;
        #region
        // Each ad handle is loaded once here and later passed back to showAd with the same key
        // string.
        intersAdsGameOver = interAdControl.loadAd("game_over");
        intersAdsBackToMenu = interAdControl.loadAd("back_to_menu");


        #endregion
    }

    void Update()
    {
        // Both blocks run when both flags are true, and the right one wins because it runs last;
        // left alone gives x = -1.3 and scale 0.56, and the negative scale mirrors the sprite.
        if (left == true)
        {
            transform.position = new Vector2(-1.3f, transform.position.y);
            transform.localScale = new Vector2(0.56f, transform.localScale.y);
        }
        if (right == true)
        {
            transform.position = new Vector2(1.3f, transform.position.y);
            transform.localScale = new Vector2(-0.56f, transform.localScale.y);
        }
        if (check_die == true)
        {
            if (ckeck_rip == true)
            {
                interAdControl.showAd("game_over", intersAdsGameOver);
                ckeck_rip = false;
                gameover.SetActive(true);
                // checkScore saves a new high before the best label reads it: a score of 12 over a
                // stored 9 shows 12 on both labels.
                lbscore.text = "SCORE :" + checkScore(TreeObjControl.score) + "";
                lbbest.text = "BEST :" + PlayerPrefs.GetInt("high") + "";
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
                AudioSource.PlayClipAtPoint(fail, transform.position);
                Vector3 c = transform.position;
                // The second marker goes 0.6 units below the player.
                c.y = c.y - 0.6f;
                Instantiate(rip1, transform.position, transform.rotation);
                Instantiate(rip, c, Quaternion.identity);
            }

        }
        else
        {
            // While alive, the game-over panel is hidden every frame.
            gameover.SetActive(false);
        }
    }

    void LateUpdate()
    {
        // Nothing here resets isShowBackToMenu, so Escape shows this ad at most once per Play
        // instance.
        if (Input.GetKeyDown(KeyCode.Escape) && isShowBackToMenu == false)
        {
            interAdControl.showAd("back_to_menu", intersAdsBackToMenu);

            isShowBackToMenu = true;
        }

    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "tree_die")
        {
            check_die = true;
        }

    }
    /// <summary>
    /// Returns s unchanged; GetInt yields 0 for a missing key, so the first positive score becomes
    /// the high score.
    /// </summary>
    public int checkScore(int s)
    {
        if (s > PlayerPrefs.GetInt("high"))
        {
            PlayerPrefs.SetInt("high", s);
        }

        return s;
    }

    public void RePlay()
    {
        Application.LoadLevel("Gameplay");
    }

    #region SDK Event Listent
    public void HandleAdOpened(System.Object sender, AdListenerEventAgr args)
    {
    }
    public void HandleAdFailed(System.Object sender, AdListenerEventAgr args)
    {
        // Only the back_to_menu ad leads to the menu, on failure or dismissal alike; game_over ad
        // events are ignored.
        if (args.param == "back_to_menu")
        {
            Application.LoadLevel("Menu");
        }
    }
    public void HandleAdDismissed(System.Object sender, AdListenerEventAgr args)
    {
        if (args.param == "back_to_menu")
        {
            Application.LoadLevel("Menu");

        }
    }
    #endregion SDK Event Listent

}
