/*
 * Runs a soup cooking mini game as a state machine driven from Update. The steps are onion
 * cutting, corn peeling, melting butter, dragging onion into the pan and frying it with a spoon,
 * tipping both dishes into the pot, then stirring the soup. Every assignment to the state property
 * sets justChanged, so each per-state method does its one-time setup on the first frame after a
 * change and only then handles input. OnTouch and OnTouchRelease share targetHold and target with
 * the update methods to drag the dishes and the spoon. Timed steps use Invoke and park the machine
 * in a state that Update ignores until the callback moves it on.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoupGameBehavior : MonoBehaviour
{   
    private const float cornWidthMax = 6.0f;
    private const float cornHeight   = 15.0f;
    
    private const float cornScale   = 0.9f;
    
   
    private const float startAngle  = 60.0f;
    private const float endAngle    = 160.0f;

    private const string cornName   = "cornPiece";

    
    /// <summary>
    /// Number of pieces SetUpPiecesOnDish creates on each dish. It is also the divisor for their
    /// angular spacing, so with 55 each piece sits 360/55, about 6.5 degrees, further round than
    /// the previous one.
    /// </summary>
    private const int onDishAmount  = 55;
    /// <summary>
    /// StirUpdate ends stirring once stirFactor passes this value.
    /// </summary>
    private const float maxStirFactor = 1.0f;
    
    private GameObject pandaHand;
    
    private SoundBehavior soundBehavior;
    
    /// <summary>
    /// Set by the state setter and cleared by each per-state method on its first frame, so that
    /// method's setup code runs once per entry into the state.
    /// </summary>
    private bool justChanged;
    
    public enum SoupGameState
    {
        start,
        cutOnion,
        peelCorn,
        WaitForButterScene,
        fryButter,
        getOnion,
        fryOnion,
        waitForNext,
        putIngredient,
        stir,
        done,
        WaitingForNextScene
    }
    
    private SoupGameState _state = SoupGameState.start;
    
    public SoupGameState state 
    {
        set 
        {
            _state = value;
            justChanged = true;
        }
        get 
        {
            return _state;
        }
    }
    
    public GameObject cornOn;
    public GameObject cornOff;
    public GameObject onionPiece;
    
    /// <summary>
    /// Husk pieces still to be peeled during peelCorn. In putIngredient the list is replaced by the
    /// peeled corn placed on dish1.
    /// </summary>
    private List<GameObject> allCornPieces;
    /// <summary>
    /// Peeled corn spawned while peeling; GoToFryButter destroys all of it together.
    /// </summary>
    private List<GameObject> allCornPiecesOut;
    
    /// <summary>
    /// Onion pieces created on the dish in getOnion, and again as a fresh set in putIngredient.
    /// </summary>
    private List<GameObject> allOnionPiece;
    
    /// <summary>
    /// True while a touched dish or spoon is held. OnTouch sets it and OnTouchRelease clears it.
    /// </summary>
    private bool targetHold;
    
    /// <summary>
    /// Dish last touched or released in putIngredient; PutIngredientUpdate drags it while the
    /// button is down. It is never reset to null, so it keeps the last dish.
    /// </summary>
    private GameObject target;
    
    /// <summary>
    /// Number of dishes emptied into the pot; reaching 2 starts stirring.
    /// </summary>
    private int finishCount;
    
    private GameObject spoon;
    
    /// <summary>
    /// Spoon position at the last counted movement; Vector3.zero means no position has been
    /// recorded yet.
    /// </summary>
    private Vector3 lastPos;
    /// <summary>
    /// Seconds of frying, counted only on frames where the spoon has moved more than 0.2 units from
    /// lastPos.
    /// </summary>
    private float movingTime;
    
    /// <summary>
    /// Value sent to the soup material's _SoupFactor. It starts at 0.35 and grows by 0.15 per
    /// second of held stirring.
    /// </summary>
    private float stirFactor = 0.35f;

    /// <summary>
    /// Local positions of both dishes, captured in StartUpdate and used to snap a dish back after
    /// it is emptied into the pan or pot.
    /// </summary>
    private Vector3 dishPos;
    private Vector3 dish1Pos;
    
    private int stirCounter;
    
    private CompletedEffectBehaviour effect;
    
    void Start()
    {
        //lock the screen
        Screen.autorotateToLandscapeLeft  = false;
        Screen.autorotateToLandscapeRight = false;
        
        state = SoupGameState.start;
        
        // FindObjectOfType returns the first active instance found of each type.
        effect = (CompletedEffectBehaviour) FindObjectOfType(typeof(CompletedEffectBehaviour));
        
        //get sound behaviour component
        soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
    }	
	
	void Update () {
        // WaitForButterScene, waitForNext and WaitingForNextScene have no case, so nothing runs
        // while a pending Invoke waits to change the state.
        switch (state) 
        {
            case SoupGameState.start:
                StartUpdate();
                break;
            case SoupGameState.cutOnion:
                CutOnionUpdate();
                break;
            case SoupGameState.peelCorn:
                PeelCornUpdate();
                break;
            
            case SoupGameState.fryButter:
                FryButterUpdate();
                break;
            case SoupGameState.getOnion:
                GetOnionUpdate();
                break;
            case SoupGameState.fryOnion:
                FryOnionUpdate();
                break;
            case SoupGameState.putIngredient:
                PutIngredientUpdate();
                break;
            case SoupGameState.stir:
                StirUpdate();
                break;
            case SoupGameState.done:
                DoneUpdate();
                break;
        }
	}
    
    
    private void StartUpdate() 
    {
        // Clearing the flag here is undone by the state assignment below, which sets it again for
        // cutOnion.
        justChanged = false;
        ShowPeelBg(0);
        // CutOnionUpdate moves on to peelCorn once the onion game (ownCutting) is completed.
        state = SoupGameState.cutOnion;
        pandaHand = transform.root.Find("pandaHandContainer/PandaHand").gameObject;
        
        dishPos = GameObject.Find("dish").transform.localPosition;
        dish1Pos = GameObject.Find("dish1").transform.localPosition;
        
        finishCount = 0;
    }
    
    /// <summary>
    /// Waits for the onion game to be completed, then moves on to peelCorn.
    /// </summary>
    private void CutOnionUpdate() 
    {
        if(((ownCutting) FindObjectOfType(typeof(ownCutting))).isGameCompleted())
        {
            state = SoupGameState.peelCorn;
        }
    }
    
    private void PeelCornUpdate() 
    {
        // On entry: switches to the corn background, collects every OnCornPieceIdentifier in the
        // scene as a husk piece and removes the onion game. Afterwards, while the button is held,
        // the first husk piece under the pointer is replaced by a peeled piece.
        if(justChanged && state == SoupGameState.peelCorn)
        {
            Debug.Log("just changed");
            // Gravity is set to -98.1, ten times the -9.81 that GoToFryButter restores after
            // peeling.
            Physics.gravity = new Vector3(0,-98.1f,0);
            ShowPeelBg(1);
            allCornPieces       = new List<GameObject>();
            allCornPiecesOut    = new List<GameObject>();
            justChanged         = false;
            Destroy(transform.root.Find("bg_first/onionCutGame").gameObject);
            
            OnCornPieceIdentifier[] cornIdentifiers = (OnCornPieceIdentifier[]) FindObjectsOfType(typeof(OnCornPieceIdentifier));
            
            foreach(OnCornPieceIdentifier corn in cornIdentifiers)
            {
                allCornPieces.Add(corn.gameObject);
            }
            
            GameObject.Find("corn").transform.localPosition = new Vector3(0,1f,-0.1f);
            
        }
        else
        {
            if(Input.GetMouseButton(0))
            {
                
                // Completion is detected only on a frame where the button is held after the last
                // husk is gone.
                if(allCornPieces.Count>0)
                {
                    
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    
                    foreach(GameObject go in allCornPieces)
                    {
                        RaycastHit hit;
                        // Tests the ray against this piece's own collider only, up to 100 units.
                        if(go.GetComponent<CapsuleCollider>().Raycast(ray,out hit,100))
                        {
                            
                            GameObject peeledCorn = (GameObject) Instantiate(cornOff);
                            Vector3 pos = go.transform.position;
                            // The peeled piece is placed 5 units lower in z than the husk it
                            // replaces.
                            pos.z -= 5;
                            allCornPiecesOut.Add(peeledCorn);
                            peeledCorn.transform.position = pos;
                            peeledCorn.transform.localScale = new Vector3(cornScale,cornScale,1.0f);
                            // The collider radius is scaled by the same 0.9 so that it matches the
                            // scaled object.
                            peeledCorn.GetComponent<CapsuleCollider>().radius *= cornScale;
                            // Removing from allCornPieces while iterating over it works only
                            // because the break below ends the loop at once, so at most one piece
                            // is peeled per frame.
                            allCornPieces.Remove(go);
                            Destroy(go);
                            soundBehavior.playClipByType(SoundBehavior.SoundEnum.S018PEELCORN);
                            break;
                        }
                    }
                }
                else
                {
                    effect.PlayOnceEffect();
                    
                    // Parking in WaitForButterScene stops this branch from firing again while
                    // GoToFryButter is pending for one second.
                    state = SoupGameState.WaitForButterScene;
                    Invoke("GoToFryButter", 1.0f);
                }
                
            }
        }
    }
    
    /// <summary>
    /// Restores normal gravity, enters fryButter, and clears the peeled corn and the completion
    /// effect.
    /// </summary>
    void GoToFryButter()
    {
        Physics.gravity = new Vector3(0,-9.81f,0);
        state = SoupGameState.fryButter;
        foreach(GameObject go in allCornPiecesOut)
        {
            Destroy(go);
        }
        
        effect.stopEffect();
    }
    
    /// <summary>
    /// Shows one of three backgrounds: 0 shows bg_first, 1 shows bg_third and 2 shows bg_second.
    /// Any other id changes nothing.
    /// </summary>
    private void ShowPeelBg(int id)
    {
        if(id == 0)
        {
            transform.root.Find("bg_second").renderer.enabled   = false;
            transform.root.Find("bg_first").renderer.enabled    = true;
            transform.root.Find("bg_third").renderer.enabled    = false;
        }
        else if(id == 1)
        {
            transform.root.Find("bg_first").renderer.enabled    = false;
            transform.root.Find("bg_second").renderer.enabled   = false;
            transform.root.Find("bg_third").renderer.enabled    = true;
        }
        else if(id == 2)
        {
            transform.root.Find("bg_first").renderer.enabled    = false;
            transform.root.Find("bg_second").renderer.enabled   = true;
            transform.root.Find("bg_third").renderer.enabled    = false;
        }
    }
    
    void FryButterUpdate() 
    {
        
        // The butter melting clip restarts whenever nothing is playing, including on the entry
        // frame.
        if(!soundBehavior.isAudioPlaying())
        {
            soundBehavior.playClipByType(SoundBehavior.SoundEnum.S058BUTTERMELTING);
        }
        if(justChanged && state == SoupGameState.fryButter)
        {
            justChanged = false;
            ShowPeelBg(2);

            GameObject.Find("pan").transform.localPosition = Vector3.zero;
        }
        else
        {
            
            // Polls the ButterSurface on the pan. Once butterDone is set, the component and the
            // melt object are destroyed and getOnion starts.
            if(transform.root.Find("bg_second/panPos/pan/butterBg").GetComponent<ButterSurface>().butterDone)
            {
                Destroy(transform.root.Find("bg_second/panPos/pan/butterBg").GetComponent<ButterSurface>());
                Destroy(transform.root.Find("bg_second/panPos/pan/butterBg/butterMelt").gameObject);
                state = SoupGameState.getOnion;
            }
            
        }
    }
    
    void OnTouch(UnityInputDetectorTouch t)
    {
        // In getOnion only the dish can be held, in fryOnion only the spoon, and in putIngredient
        // either dish, which is also stored as target.
        if(state == SoupGameState.getOnion)
        {
            if(t.source.name == "dish")
                targetHold = true;
        }
        else if(state == SoupGameState.fryOnion)
        {
            if(t.source.name == "spoon")
            {
                targetHold = true;
                
                // This runs on the first grab only. While the spoon is still under the hand's
                // handItem, it is moved under this object at the wok's depth and the hand is
                // hidden, so later grabs skip this step.
                if(t.source.transform.parent.name == "handItem")
                {
                    t.source.transform.parent = transform;
                    t.source.transform.position = new Vector3(t.source.transform.position.x,t.source.transform.position.y,GameObject.Find("wokBorder").transform.position.z);
                    pandaHand.GetComponent<PandaHandBehaviour>().hideHand();
                }
            }
        }
        else if(state == SoupGameState.putIngredient)
        {
            if(t.source.name == "dish" || t.source.name == "dish1")
            {
                targetHold = true;
    
                target = t.source.gameObject;
            }
        }
    }
    
    void OnTouchRelease(UnityInputDetectorTouch t)
    {
        // A dish released over the pan or pot is emptied into it; releasing it anywhere else just
        // ends the drag and leaves the dish where it was dropped.
        if(state == SoupGameState.getOnion)
        {
            if(t.source.name == "dish")
            {
                targetHold = false;
                
                GameObject pan = GameObject.Find("pan");
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // The release point is tested against the pan's sphere collider using the current
                // mouse position.
                if(pan.GetComponent<SphereCollider>().Raycast(ray, out hit, 100))
                {
                    GameObject wok = GameObject.Find("wokBorder");
                    // Each onion piece lands at a random offset of x in [-5, 2.5) and y in [-2.5,
                    // 2.5) around the wok centre. It becomes a child of the wok, and its b1 and b2
                    // children are shown and animated.
                    foreach(GameObject go in allOnionPiece)
                    {
                        //move them back to proper position and add rotation
                        
                        go.transform.position = new Vector3(wok.transform.position.x+Random.Range(-5.0f,2.5f),wok.transform.position.y+Random.Range(-2.5f,2.5f),wok.transform.position.z);
                        go.transform.localRotation = Quaternion.Euler(0,0,Random.Range(0f,360f));
                        go.transform.parent = wok.transform;
                        
                        go.transform.Find("b1").renderer.enabled    = true;
                        go.transform.Find("b2").renderer.enabled    = true;
                       
                        go.transform.Find("b1").GetComponent<PackedSprite>().PlayAnim(0);
                        go.transform.Find("b2").GetComponent<PackedSprite>().PlayAnim(0);
                        
                        // Replaces the FreezeAll set on the dish, so the pieces can move and spin
                        // in the wok plane while z and the x and y rotations stay fixed.
                        go.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                    }
                    
                    GameObject.Find("SmokeEffect").particleEmitter.emit = true;
                    GameObject.Find("SmokePoofEffect").particleEmitter.emit = true;
                    // Only the poof effect is switched off after one second; SmokeEffect keeps
                    // emitting.
                    Invoke("TurnOffSmoke",1.0f);
                    
                    
                    
                    GameObject.Find("dish").transform.localPosition = dishPos;
                    GameObject.Find("shelf").GetComponent<ShelfBehaviour>().moveOut();
                    
                    state = SoupGameState.fryOnion;
                    
                    soundBehavior.playClipByType(SoundBehavior.SoundEnum.S015ADDINFRYINGPAN);
                }
            }
        }
        else if(state == SoupGameState.fryOnion)
        {
            if(t.source.name == "spoon")
            {
                targetHold = false;
            }
        }
        else if(state == SoupGameState.putIngredient)
        {
            if(t.source.name == "dish" || t.source.name == "dish1")
            {
                Debug.Log("PINAPPLES! : --"+finishCount);
                targetHold = false;
    
                target = t.source.gameObject;
                
                string gameObjName                          = t.source.name;
                // The dish carries the onion pieces; dish1 carries the peeled corn held in
                // allCornPieces.
                List<GameObject> targetList                 = (gameObjName == "dish") ? allOnionPiece : allCornPieces;
                Vector3 dishPosOut                          = (gameObjName == "dish") ? dishPos : dish1Pos;
                
                GameObject pot = GameObject.Find("pot");
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if(pot.GetComponent<SphereCollider>().Raycast(ray, out hit, 100))
                {
                    // An empty list means this dish was already tipped in, so a second drop does
                    // not count twice.
                    if(targetList.Count!=0)
                    {
                        foreach(GameObject go in targetList)
                        {
                            Destroy(go);
                        }
                        
                        // Clearing after destroying keeps the list from holding destroyed objects
                        // and marks the dish as emptied.
                        targetList.Clear();
                        
                        GameObject.Find(gameObjName).transform.localPosition = dishPosOut;
                        
                        soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S021ADDINSOUP);
                        
                        if(gameObjName == "dish")
                        {
                            GameObject.Find("onionSoup").renderer.enabled = true;
                        }
                        else
                        {
                            GameObject.Find("cornSoup").renderer.enabled = true;
                        }
                        
                        ++finishCount;
                    }
                }
                
                // Example: tipping in the onion dish makes 1 and the corn dish then makes 2, which
                // starts stirring; the order does not matter.
                if(finishCount >= 2)
                {
                    GameObject.Find("shelf").GetComponent<ShelfBehaviour>().moveOut();
                    state = SoupGameState.stir;
                }
            }
        }
    }
    
    void TurnOffSmoke()
    {
        GameObject.Find("SmokePoofEffect").particleEmitter.emit = false;
    }
    
    
    /// <summary>
    /// Creates onDishAmount copies of obj as children of the named dish. Piece i points
    /// i*360/onDishAmount degrees from the dish centre, at r times a random factor in [-0.5, 1.5),
    /// so up to 2.25 units out and sometimes flipped to the opposite side. Example: i = 11 gives 72
    /// degrees. Pieces sit 0.1 lower in z than the dish with a random spin, and are frozen so
    /// physics leaves them in place.
    /// </summary>
    List<GameObject> SetUpPiecesOnDish(GameObject obj, string dishName) 
    {
        GameObject dish             = GameObject.Find(dishName);
        Vector3 dishCenter          = dish.transform.position;
        
        float r                     = 1.5f;
        
        List<GameObject> dishList   = new List<GameObject>();
        
        for(int i=0;i<onDishAmount;++i)
        {
            GameObject go = (GameObject) Instantiate(obj);
            go.transform.parent = dish.transform;
            
            go.transform.position = new Vector3(dishCenter.x + r*Random.Range(-0.5f,1.5f)*Mathf.Cos(((float)i*360)/((float)onDishAmount) * Mathf.PI/180), dishCenter.y + r*Random.Range(-0.5f,1.5f)*Mathf.Sin(((float)i*360)/((float)onDishAmount) * Mathf.PI/180), dishCenter.z-0.1f);
            go.transform.localRotation = Quaternion.Euler(0,0,(float)Random.Range(0,360));
            go.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            
            dishList.Add(go);
        }
        
        return dishList;
    }
    
    void GetOnionUpdate() 
    {
        //put the onion pieces on the dish the first time
        if(justChanged && state == SoupGameState.getOnion)
        {
            justChanged = false;
            
            GameObject.Find("dish").GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);
            
            //get onion pieces
            allOnionPiece = SetUpPiecesOnDish(onionPiece,"dish");
            
            //get out from the shelf
            GameObject.Find("shelf").GetComponent<ShelfBehaviour>().moveIn();
            
            // dish1 stays hidden until PutIngredientUpdate shows it.
            GameObject.Find("dish1").renderer.enabled   = false;
        }
        else
        {
            // Only a dish that was grabbed follows the finger.
            if(Input.GetMouseButton(0) && targetHold)
            {
                GameObject dish = GameObject.Find("dish");
                
                Vector3 pos = dish.transform.position;
                
                // The pointer is converted to world space but keeps the dish's own z, so the dish
                // stays at its depth.
                Vector3 wantedPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                wantedPos.z = pos.z;
                
                dish.transform.position = wantedPos;
            }
        }
    }
    
    void FryOnionUpdate() 
    {
        //get spoon out in first time
        if(justChanged && state == SoupGameState.fryOnion)
        {
            justChanged = false;
            pandaHand = transform.root.Find("pandaHandContainer/PandaHand").gameObject;
            
            spoon = GameObject.Find("spoon");
            spoon.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);
            
            //get out the hand first
            spoon.transform.parent = pandaHand.transform.FindChild("handItem");
            spoon.transform.localPosition = Vector3.zero;
            
            GameObject handContainer = GameObject.Find("pandaHandContainer");
            Vector3 handPos = handContainer.transform.position;
            handPos.z = GameObject.Find("bg_second").transform.position.z-1.0f;
            handContainer.transform.position = handPos;
            pandaHand.GetComponent<PandaHandBehaviour>().showHand();
            
            lastPos = Vector3.zero;
            movingTime = 0;
        }
        else
        {
            if(targetHold)
            {
                Vector3 pos = spoon.transform.position;
                Vector3 wantedPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                wantedPos.z = pos.z;
                spoon.transform.position = wantedPos;
                
                // The first held frame records the start position instead of counting as movement.
                if(lastPos == Vector3.zero)
                {
                    lastPos = spoon.transform.position;
                }
                
                // Slow motion adds up until it passes 0.2 units, and then only that one frame
                // counts. Example: at 60 frames per second with steady movement, about 300 counted
                // frames pass 5 seconds.
                if(Vector3.Distance(lastPos,spoon.transform.position)>0.2f)
                {
                    if(!soundBehavior.isAudioPlaying())
                    {
                        soundBehavior.playClipByType(SoundBehavior.SoundEnum.S016FRYFOOD);
                    }
                    lastPos = spoon.transform.position;
                    
                    movingTime += Time.deltaTime;
                }
                
                if(movingTime > 5.0f)
                {
                    foreach(GameObject go in allOnionPiece)
                    {
                        // Switches each onion piece to its first animation once frying is done.
                        go.GetComponent<PackedSprite>().PlayAnim(0);
                    }
                    
                    Destroy(spoon);
                    // waitForNext has no Update case; startSoupScene moves on after 2 seconds.
                    state = SoupGameState.waitForNext;
                    
                    effect.startEffect();
                    
                    Invoke("startSoupScene",2.0f);
                    
                    if(!soundBehavior.isAudioPlaying())
                    {
                        soundBehavior.playClipByType(SoundBehavior.SoundEnum.S020SOUPPOT);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Invoked two seconds after frying ends; entering putIngredient makes its entry frame set up
    /// the pot.
    /// </summary>
    void startSoupScene()
    {
        effect.stopEffect();
        state = SoupGameState.putIngredient;
    }
    
    void PutIngredientUpdate()
    {
        // On entry: shows dish1, removes the pan, moves the pot into view, registers both dishes,
        // and fills them with fresh onion and peeled corn pieces.
        if(justChanged && state == SoupGameState.putIngredient)
        {
            GameObject.Find("dish1").renderer.enabled   = true;
            
            justChanged = false;
            Destroy(GameObject.Find("pan"));
            
            ShowPeelBg(2);
            
            GameObject.Find("pot").transform.localPosition = new Vector3(0,2.5f,0);
            
            GameObject.Find("dish").GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);
            GameObject.Find("dish1").GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);
            
            //get onion pieces
            allOnionPiece = SetUpPiecesOnDish(onionPiece,"dish");
            
            //get corn pieces
            allCornPieces = SetUpPiecesOnDish(cornOff,"dish1");
            
            GameObject.Find("shelf").GetComponent<ShelfBehaviour>().moveIn();
        }
        else
        {
            // Drags whichever dish was last touched while the button is held.
            if(Input.GetMouseButton(0) && target!=null)
            {
                Vector3 pos = target.transform.position;
                
                Vector3 wantedPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                wantedPos.z = pos.z;
                
                target.transform.position = wantedPos;
            }
        }
    }
    
    /// <summary>
    /// Returns the counterclockwise angle in degrees, in [0, 360), that turns a1 onto a2, using the
    /// sign of the 2D cross product to tell angles past 180. Example: a1 = (0,1) and a2 = (-1,0)
    /// give cos 0 and cross 1, so 90; a2 = (1,0) gives cross -1, so 360 - 90 = 270.
    /// </summary>
    float GetRotateAngle(Vector2 a1,Vector2 a2)
    {
        float pi    = Mathf.Acos(-1.0f);
        a1.Normalize();
        a2.Normalize();
        float cos_a = Vector2.Dot(a1,a2); 
        float radian;
        if (Mathf.Abs(cos_a - 1.0f) <= 0.000001f)//for 0.  
        {  
            radian = 0.0f;  
        }   
        else if (Mathf.Abs(cos_a + 1.0f) <= 0.000001f)//for 180.  
        {         
            radian = pi;   
        }  
        else  
        {  
            radian = Mathf.Acos(cos_a);
            double cross = a1.x * a2.y - a2.x * a1.y;  
            if (cross < 0)  
            {  
                radian = 2 * pi - radian; //for an angle over 180.
            }  
        }  
        float angle = radian * 180 / pi;    
        return angle;    
    }
    
    void StirUpdate() 
    {
        if(justChanged && state == SoupGameState.stir)
        {
            justChanged = false;
        }
        else
        {
            // While the button is held, the handle orbits the soup centre at radius 4 following
            // the pointer, the soup and both layers rotate with it, and stirFactor grows.
            // Releasing only stops the sound, so progress is kept.
            if(Input.GetMouseButton(0))
            {
                if(!soundBehavior.isAudioPlaying())
                {
                    soundBehavior.playClipByType(SoundBehavior.SoundEnum.S022STIRSOUP);
                }
                GameObject handle = GameObject.Find("handle");
                Vector3 dest = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                GameObject soup = GameObject.Find("soup");
                
                
                //find angle
    
                Vector2 vOrigin = new Vector2(0,1);
                
                float angle = GetRotateAngle(vOrigin,new Vector2(dest.x - soup.transform.position.x,dest.y-soup.transform.position.y));
                
                // Adding 90 turns an angle measured from up into one measured from the x axis for
                // Cos and Sin. Example: a pointer straight right gives 270 + 90 = 360, putting the
                // handle on the soup's right; a pointer straight up gives 0 + 90 = 90, putting it
                // on top.
                angle += 90.0f;
                
                handle.transform.position   = new Vector3(soup.transform.position.x + 4 * Mathf.Cos(angle*Mathf.Deg2Rad),soup.transform.position.y+4 * Mathf.Sin(angle*Mathf.Deg2Rad),soup.transform.position.z-0.5f);
                soup.transform.localRotation= Quaternion.Euler(0,0,angle);
                
                GameObject.Find("onionSoup").transform.localRotation    = soup.transform.localRotation;
                GameObject.Find("cornSoup").transform.localRotation     = soup.transform.localRotation;
                
                // Starting at 0.35 and rising 0.15 per second, stirFactor passes 1.0 after about
                // 4.3 seconds of held stirring.
                stirFactor                  += Time.deltaTime * 0.15f;
                soup.renderer.material.SetFloat("_SoupFactor",stirFactor);
                if(stirFactor >maxStirFactor)
                {
                    state = SoupGameState.done;
                    soundBehavior.stopClip();
                }
            }
            else
            {
                soundBehavior.stopClip();
            }
        }
    }
    
    void DoneUpdate() 
    {
        effect.startEffect();
        Invoke("GoBack",3.0f);
        
        // Leaving done in the same frame makes this run once, so GoBack is scheduled a single
        // time.
        state = SoupGameState.WaitingForNextScene;
    }
    
    /// <summary>
    /// Runs three seconds after done. It re-enables landscape autorotation, reports the mini game
    /// as finished to DataPersistence, and loads the loading scene additively with the next scene
    /// name set.
    /// </summary>
    void GoBack()
    {
        //release the locker
        if(!Screen.autorotateToLandscapeLeft)
            Screen.autorotateToLandscapeLeft  = true;
        if(!Screen.autorotateToLandscapeRight)
            Screen.autorotateToLandscapeRight = true;
        
        DataPersistence.getInstance().miniGameUpdate(true);
        
        //add next scene
        LoadingScreenBehaviour.nextScene = "miniGame15Eating";
        
        //load scene
        Application.LoadLevelAdditive("loading");
    }
}
