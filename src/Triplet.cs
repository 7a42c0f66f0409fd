/*
 * Game mode with three balls bouncing in a square board that the player cuts down. Each cut
 * discards the smaller piece and destroys any balls inside it, unless that would remove every
 * ball; then the larger piece is discarded instead. A level ends once half the starting area is
 * gone or no balls remain. Flushed then scores the level, and LoadNextlevel scales the board and
 * blocks touches. BoardScaled restores three balls and restarts them at the new speed. Each blade
 * hit costs a life.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Triplet : GameBoard {

    /// <summary>
    /// This is the starting speed; after each level it is adjusted and clamped to the range 3 to
    /// 10.
    /// </summary>
    private float ballSpeed = 2f;
    
    private int levelCuts = 0;
    private int myStartingLives = 3;

    private float areaAtlevelStart;


    public override string ModeName { get { return "triplet"; } }
    
    protected override void SetupGame () {

        foreach (var ball in _balls) {
            ball.transform.localPosition = Vector3.zero;
            ball.BeginMove(ballSpeed);
        }

        // The board is a square centred on the origin, with a side equal to the smaller of 56% of
        // screen height and 95% of width. For a 6 by 10 screen, the height gives 5.6 and the width
        // gives 5.7, so the side is 5.6.
        float height = ScreenSize.y * 0.56f;
        float width = ScreenSize.x * 0.95f;

        if (height < width) {
            width = height;
        } else if (width < height) {
            height = width;
        }

        verts = new List<Vector3>(new Vector3[]{
            new Vector3(-width / 2, -height / 2, _transform.position.z),
            new Vector3(-width / 2, height / 2, _transform.position.z),
            new Vector3(width / 2, height / 2, _transform.position.z),
            new Vector3(width / 2, -height / 2, _transform.position.z) });
    
        _backAlpha.vertices = verts;
        _backAlpha.Draw(true);

        // The area measured after drawing is the baseline that UpdateProgress compares against.
        areaAtlevelStart = _fill.Area();
        levelCuts = 0;

        perfects = 0;
        lives = myStartingLives;

        score = 0;
    }

    protected override void SetupObjects() {
        base.SetupObjects();

        CreateBalls(3);
    }

    private void CreateBalls(int count) {
        if (_balls == null) {
            _balls = new List<BallController>();
        }

        // New balls spawn where the first existing ball is, or at the origin when there are none.
        Vector2 prevPos = Vector2.zero;

        if (_balls.Count > 0) {
            prevPos = _balls[0].transform.position;
        }

        for (int i = 0; i < count; i++) {
            BallController ball = CreateBall("ball");

            ball.transform.position = prevPos;
        
            _balls.Add(ball);
        }
    }

    /// <summary>
    /// Cut the specified cut1 and cut2.
    /// </summary>
    public override void Cut(Vector3 cut1, Vector3 cut2){
        base.Cut(cut1, cut2);
        Cutter.CutResult ret = cutter.CutBox(verts, cut1, cut2);
    
        // A cut that yields no second piece changes nothing here, although base.Cut has already
        // run.
        if (ret.box1 == null || ret.box2 == null) {
            return;
        }

        List<int> removeBalls = new List<int>();

        List<Vector3> newBox;
        List<Vector3> prevBox;

        if (geometry.Area(ret.box1.ToArray ()) < geometry.Area (ret.box2.ToArray ())) {
            newBox = ret.box1; prevBox = ret.box2;
        } else {
            newBox = ret.box2; prevBox = ret.box1;
        }

        for (int i = 0; i < _balls.Count; i++) {
            if (geometry.IsInside (newBox, _balls [i].transform.position)) {
                removeBalls.Add (i);
            }
        }

        // When every ball sits in the smaller piece, the roles swap, so the larger piece is
        // discarded and no ball is removed.
        if (removeBalls.Count == _balls.Count) {
            List<Vector3> tmp = newBox;

            newBox = prevBox;
            prevBox = tmp;

            removeBalls.Clear ();
        }
        else {
            // Subtracting i accounts for each earlier RemoveAt shifting later balls left: indices
            // 0 and 2 remove 0, then 1. Each removed ball counts as a perfect.
            for (int i = 0; i < removeBalls.Count; i++) {
                _balls[removeBalls [i] - i].DestroySweet ();
                _balls.RemoveAt (removeBalls [i] - i);
                perfects++;   
            }
        }
        

        // The effect uses the bounding box of the whole board before verts is replaced by the kept
        // piece.
        ParticleEffect (newBox, geometry.BoundingBox (verts));

        verts = prevBox;

        UpdateProgress();
    
        levelCuts++;
    }
	
    protected override void UpdateProgress () {

        // Progress is twice the fraction removed: from a start area of 10 down to 7 gives 0.6, and
        // down to 4 gives 1.2, capped to 1, which ends the level.
        float p = (areaAtlevelStart - _fill.Area()) / areaAtlevelStart;
        p *= 2;
        progress = (p <= 1) ? p : 1;

        // Losing every ball completes the level regardless of area.
        if(_balls.Count < 1)
        {
            progress = 1f;
            p = 1f;
        }
        
        if(p >= 1){
            LevelDone();
        }
    }

    public override void Flushed () {
        base.Flushed ();

        if (_balls == null) {
            return;
        }
        
        foreach (var ball in _balls) {
            ball.StopMove();
        }

        score++;

        // Blade hits also raise levelCuts, so a perfect means at most one cut or hit in the level.
        if (levelCuts <= 1) {
            perfects++;
        }

        areaAtlevelStart = _fill.Area();
        levelCuts = 0;
        LoadNextlevel();
    }

    private void LoadNextlevel() {
        _backAlpha.vertices = new List<Vector3>();
        
        float speedUp = _scaler.ScaleUp(verts);

        Debug.Log("Speed up Units: " + speedUp);

        // A quarter of the scale-up value is added to the speed: a speed of 4 with a value of 2
        // becomes 4.5, then is clamped.
        ballSpeed += speedUp * 0.25f;
        if (ballSpeed > 10f) { ballSpeed = 10f; }
        if (ballSpeed < 3f) { ballSpeed = 3f; }
        
        // Touches stay blocked until BoardScaled runs.
        GameController.Instance.canTouch = false;
    }

    public override void BoardScaled ()
    {
        GameController.Instance.canTouch = true;
        
        progress = 0;
        areaAtlevelStart = _fill.Area();
        // This tops the ball count back up to three before all balls restart.
        CreateBalls(3 - _balls.Count);
        
        foreach (var ball in _balls) {
            ball.BeginMove(ballSpeed);
        }
        base.BoardScaled ();
    }
    public override bool BallCollideWithBlade (GameObject ball)
    {
        base.BallCollideWithBlade (ball);
        // Every hit costs a life and counts as a cut; when lives reach zero the ball is hidden and
        // false is returned.
        lives--;
        levelCuts++;
        if (lives <= 0)
        {
            HideBall(ball);
            return false;
        }
        else
        {
            return true;
        }
    }

    public override void reFill ()
    {
        base.reFill ();
        lives = myStartingLives;
        perfects = 0;
        foreach (var ball in _balls) {
            ball.BeginMove(ballSpeed);
        }
    }

    public override SlicerGenerator GetSlicerGen() {
        // Each call creates a new empty child object that carries the generator.
        GameObject obj = new GameObject();
        obj.transform.parent = _transform;
        return obj.AddComponent<ArcadeSlicerGenerator>();
    }

}
