/*
 * Refreshes the in-game top bar every frame. Lives and perfects redraw through their controllers,
 * the score label shows Helpers.currentScore, and the crown shows only while that score is above
 * the current mode's stored high score.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarController : MonoBehaviour {

    [SerializeField] private Text scoreText;
    [SerializeField] private Text coinsText;

    [SerializeField]
    private LivesController lives;

    [SerializeField]
    private PerfectController perfects;

    [SerializeField]
    private Image HiScoreCrown;

    void Start () {

    }

    void Update () {
        lives.UpdateLives();
        perfects.UpdatePerfects ();
        scoreText.text = Helpers.currentScore.ToString ();
        HiScoreCrown.gameObject.SetActive(Helpers.currentScore > TemplateHelpers.GetHighScore());
    }

    public void SetBallImage(Sprite sp){
        lives.SetOnImage(sp);
    }
}
