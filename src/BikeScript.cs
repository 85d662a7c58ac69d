/*
 * Drives one light-cycle. Each frame, Update integrates speed with an RK4 step over a drag model,
 * moves the bike forward, stretches its current trail wall by the same distance and advances any
 * jump. LateUpdate then applies buffered turn requests, which pivot the bike 90 degrees around a
 * rear point and spawn a new wall. It also recasts the proximity rays whose distances the next
 * frame's acceleration reads to grant a wall-riding bonus and aim the two spark bolts. Callers
 * steer through TurnLeft, TurnRight, Jump and PowerDown; bikeName must be set before Start, and
 * the first trigger contact ends the bike.
 */
using UnityEngine;

//The BikeScript file controls most of the bike functionality, including BikeAcceleration and Movement

[System.Serializable]
public class BikeScript : MonoBehaviour {
    /// <summary>
    /// Key into GameModerator.colorMap and layerMap in Start, so it must name an entry of both
    /// before Start runs.
    /// </summary>
    public string bikeName = "White"; //Should be set from public variable

    /// <summary>
    /// Quadratic drag coefficient, set in Start so that base thrust and drag cancel exactly at
    /// bikeBaseMaximumSpeed.
    /// </summary>
    private float dragFactor;    
    private float speed;    
    /// <summary>
    /// Current thrust, rebuilt every frame by UpdateAcceleration: 0 while jumping or unpowered,
    /// otherwise the base value plus any wall bonus.
    /// </summary>
    private float bikeAcceleration;
	
	//Jumping Variables
    private bool powered = false;    
    /// <summary>
    /// While true, Update also calls JumpUpdate, LateUpdate drops turn requests and thrust is zero.
    /// </summary>
    private bool jumping = false;    	
    private float jumpingHeight = 0; //Estimated height during a jump
    private float originalHeight = 0; //Height before the jump
    private float jumpingSpeed = 27.2f; //Initial jump Speed
    /// <summary>
    /// Static, so every bike shares it, and each Awake rewrites it from the wall height.
    /// </summary>
    public static float maxJumpHeight;
    private float verticalSpeed = 0;
    /// <summary>
    /// Negative vertical acceleration derived from jumpingSpeed and maxJumpHeight in
    /// SetJumpingSpeed.
    /// </summary>
    private float bikeGravity;
	
	//Bike Audio
    public AudioClip jumpSound;    
    public AudioClip turnSound;    
    public AudioClip powerDownSound;    
    public AudioSource audioSource;
	
	//Bike Wall Fields
    public GameObject wall;
    /// <summary>
    /// The wall being stretched behind the bike; previousWall is the one finished at the last turn.
    /// </summary>
    private GameObject currentWall;
    private GameObject previousWall;
    public Color bikeColor;

	//Movement Variables
	private float minTurnDistance;
    //Movement variables
    private float distanceSinceLastTurn;
    //Bike Movement and Collision Variables
    //Explosion at run-out and Turn buffers
    public Explosion explosion;
    /// <summary>
    /// Turn requests buffered by TurnLeft and TurnRight and always cleared in the next LateUpdate,
    /// whether or not the turn happened.
    /// </summary>
    private bool turnLeft;
    private bool turnRight;

    //Bike Proximity Variables
    private float frontObstacleDistance;
    private RaycastHit frontObstacleRaycastHit; //Front RaycastHit of the bike
    private float leftObstacleDistance;
    private RaycastHit leftObstacleRaycastHit; //Left RaycastHit of the bike
    private float rightObstacleDistance;
    private RaycastHit rightObstacleRaycastHit; //Right RaycastHit of the bike
    private RaycastHit forwardLeftObstacleRaycastHit; //Forward Left RaycastHit of the bike
    private float forwardLeftObstacleDistance;
    private RaycastHit forwardRightObstacleRaycastHit; //Forward Right RaycastHit of the bike
    private float forwardRightObstacleDistance;

	// Lightning effect
	public GameObject bolt;
	/// <summary>
	/// Held as object because the LightningBolt component is reached only by name through the Boo
	/// and UnityScript runtimes, setting its target and calling EnableLight or DisableLight.
	/// </summary>
	private object leftBoltScript;
	private object rightBoltScript;

    //Potential Crash Flag
    private bool alreadyCrashed = false;

    //Front Poll Variables
    private bool lastRandomPollSuccesful;
    /// <summary>
    /// Local-space origin of the last accepted random front ray; reused each LateUpdate while
    /// lastRandomPollSuccesful stays true.
    /// </summary>
    private Vector3 lastRandomPollOrigin;

    /// <summary>
    /// With dragFactor from Start, terminal speed is sqrt(bikeAcceleration/dragFactor): 55.5 at
    /// base thrust, and about 83.5 with a 4.8 bonus, since sqrt(8.6/0.0012337) ≈ 83.5.
    /// </summary>
    public static float bikeBaseMaximumSpeed = 55.5f; //=200kph    
    public static float bikeBaseAcceleration = 3.8f;       

    /// <summary>
    /// The bonus falls linearly from wallAccelerationBonusIncrement at distance 0 to 0 at this
    /// distance; at 1.8 it is 4.8 - (4.8/3.6)*1.8 = 2.4.
    /// </summary>
    public static float wallAccelerationBonusMaximumDistance = 3.6f; //Proximity Distance at which the acceleration bonus is applied    
    public static float wallAccelerationBonusIncrement = 4.8f; //Proximity Acceleration Bonus    
    public static float bikeScaleX = 0.35f;    
    public static float bikeScaleY = 0.35f;    
    public static float bikeScaleZ = 0.35f;    
    /// <summary>
    /// Box sizes are local units; TransformPoint applies the 0.35 scale, so the 5.2 length spans
    /// about 1.82 in the world, the value Length() returns.
    /// </summary>
    private static float bikeBoxSizeX = 2.1f;    
    private static float bikeBoxSizeY = 4.8f;    
    private static float bikeBoxSizeZ = 5.2f;    
    public static float wallAlpha = 0.44f;
    public static Vector3 forwardVector = new Vector3(0,0,1);    
    public static Vector3 rightVector = new Vector3(1,0,0);    
    public static Vector3 upVector = new Vector3(0,1,0);   
    /// <summary>
    /// Depth of the floor ray origins as a fraction of a box size: 0.45*5.2 = 2.34 below centre for
    /// the front ray, and 0.45*4.8 = 2.16 for the rear corners.
    /// </summary>
    public static float floorFactor = 0.45f; //Lower RaycastHit Percentage Position
       
    /// <summary>
    /// About 6.94. An unpowered bike faster than this can still turn and still explodes on contact,
    /// while a slower one just stops.
    /// </summary>
    private static float bumpSpeed =  250.0f/36;   
    
    /// <summary>
    /// A random front ray must beat the current front distance by this margin before it replaces
    /// that reading.
    /// </summary>
    private static float smallError = 1e-1f;    

    /// <summary>
    /// Scales the wall bonus when the side ray hits an object tagged "Arena Wall", so 2.4 becomes
    /// 0.96.
    /// </summary>
    public static float arenaWallBonusFactor=0.4f;

    public BikeScript () {
        bikeName = "White";
        jumpingSpeed = 27.2f;
    }

    /// <summary>
    /// maxJumpHeight must be set before SetJumpingSpeed, which divides by it to get gravity.
    /// The stored value replaces the 27.2 default whenever Awake runs; an absent key keeps the
    /// default.
    /// </summary>
    public virtual void  Awake (){
		maxJumpHeight = System.Convert.ToSingle(WallScript.wallHeight) * 1.4f;
        SetJumpingSpeed(PlayerPrefs.GetFloat("JumpSpeed", jumpingSpeed));
		
		// Each bolt spawns at a rear corner and is parented to the bike so it rides along; its
		// target starts at the bike centre until UpdateAcceleration re-aims it.
		GameObject tempBolt;
		tempBolt = GameObject.Instantiate(bolt,this.BikeLeftRear(), this.transform.rotation) as GameObject;
		tempBolt.transform.parent = this.transform;
		leftBoltScript = tempBolt.GetComponent("LightningBolt");
		Boo.Lang.Runtime.RuntimeServices.SetProperty(leftBoltScript, "target", this.transform.position);
		
		tempBolt = GameObject.Instantiate(bolt,this.BikeRightRear(), this.transform.rotation) as GameObject;
		tempBolt.transform.parent = this.transform;
		rightBoltScript = tempBolt.GetComponent("LightningBolt");
		Boo.Lang.Runtime.RuntimeServices.SetProperty(rightBoltScript, "target", this.transform.position);

        // Width() is 2.1*0.35 = 0.735, so a turn needs at least about 0.404 of travel since the
        // last one.
        minTurnDistance = Width()*0.55f;
    }
	
	//To be used after setting up the bike name and variables
	public virtual void  Start (){
        //Bike General Variables
        powered = true;//Initialize as Powered            
        // Length() and Width() are computed from these same static scale values.
        this.transform.localScale = new Vector3(bikeScaleX,bikeScaleY,bikeScaleZ);        
        originalHeight = this.transform.position.y;        
        // 3.8/55.5² ≈ 0.0012337, so thrust minus dragFactor*v² is zero at exactly 55.5.
        dragFactor = bikeBaseAcceleration/(bikeBaseMaximumSpeed * bikeBaseMaximumSpeed);        
        bikeAcceleration = bikeBaseAcceleration;
        
        //Bike Color
        
        Debug.Log(GameModerator.colorMap[bikeName]);
        // The layer set here is copied onto every wall this bike spawns.
        bikeColor = (Color)(GameModerator.colorMap[bikeName]); 
        this.gameObject.layer  = (int)(GameModerator.layerMap[bikeName]);
        //Set initial speed placement

        Vector3 rotationFixedPoint = this.RotationFixedPoint();       
        previousWall = null;        
        // Both SetMaterials and CreateNewWall read bikeColor, so they must follow the colorMap
        // lookup.
        SetMaterials();
        // First wall: previousWall is null, so it gets no predecessor.
        CreateNewWall();           
        speed = 0;
        
        //Bike Movement orders
        turnLeft = false;       
        turnRight = false;
        //Jump variables          
        jumping = false;           
        jumpingHeight = 0;
        verticalSpeed = 0;
    }

    public virtual void  SetJumpingSpeed ( float newJumpSpeed  ){  
        jumpingSpeed = newJumpSpeed;
        // Chosen so a jump launched at jumpingSpeed peaks at exactly maxJumpHeight, since the apex
        // is v²/(2|g|).
        bikeGravity =  -(jumpingSpeed*jumpingSpeed)/(2*maxJumpHeight);
    }    

	public virtual float JumpingSpeed (){		
		return jumpingSpeed;
	}
	
	/// <summary>
	/// Tints the emission of the wheel-lights child, gives the bike's own renderer that material,
	/// then enables the CombineChildren behaviour; the child must exist under that name.
	/// </summary>
	private void  SetMaterials (){

		Transform bikeMainModel  = this.transform.Find("Light_Wheel_Lights_GEO");

		bikeMainModel.renderer.material.SetColor("_Emission", BikeColor());

		Material mainMaterial  = bikeMainModel.renderer.material;

		bikeMainModel  = this.transform;

		bikeMainModel.renderer.material  = mainMaterial;

		(this.gameObject.GetComponent("CombineChildren") as Behaviour).enabled = true;

	}

	/// <summary>
	/// UpdateAcceleration reads the proximity distances left by the previous LateUpdate, so the
	/// wall bonus lags the movement by one frame.
	/// </summary>
	public virtual void  Update (){
		UpdateAcceleration();
		speed = IntegrateSpeed(Time.deltaTime);
		// The bike, the current wall length and distanceSinceLastTurn all grow by the distance
		// covered this frame.
		float distance=speed*(Time.deltaTime);
		this.transform.Translate(forwardVector*distance);
		
		// The wall is stretched in both branches; a jump only adds the vertical update.
		if(!jumping){
			WallScript wallScript= currentWall.GetComponent("WallScript") as WallScript;	
			wallScript.ChangeLength(distance);
		}
		else if(jumping){
			WallScript wallScript = currentWall.GetComponent("WallScript") as WallScript;	
			wallScript.ChangeLength(distance);
			JumpUpdate();
		}
        //Movement management
        distanceSinceLastTurn+= distance;
    }
	
	/// <summary>
	/// Closed-form step for constant gravity, h += v·dt + g·dt²/2, followed by v += g·dt; landing
	/// is detected once the height reaches zero or below.
	/// </summary>
	public virtual void  JumpUpdate (){
        float deltaTime = Time.deltaTime;
        jumpingHeight += verticalSpeed * deltaTime + deltaTime * deltaTime * (bikeGravity / 2);

        // Landing snaps the bike back to the height it had in Start and clears all jump state, so
        // Jump can fire again.
        if (jumpingHeight <= 0){
            jumping = false;
            jumpingHeight = 0;
            verticalSpeed = 0;

			// set bike on the ground
			var position  = transform.position;
			position.y  = originalHeight;
			transform.position  = position;
        }
        else{
			verticalSpeed += bikeGravity * deltaTime;
		
			var position  = transform.position;
			position.y  = originalHeight + jumpingHeight;
			transform.position  = position;

        }		
	}

    /// <summary>
    /// Turns run after Update's move, so the pivot uses this frame's position. A request made
    /// mid-jump is dropped, not delayed.
    /// </summary>
    public virtual void  LateUpdate (){
        if (turnLeft){            
            if (!jumping){
                RotateLeft();
            }   
            turnLeft = false;
        }      
        if (turnRight){            
            if (!jumping){
                RotateRight();
            }                    
            turnRight =false;
        }         
        // Recast after any turn, so the rays follow the new heading.
        UpdateProximityVariables();     
       
    }

    /// <summary>
    /// The points below are local box offsets passed through TransformPoint, so they follow the
    /// bike's position, rotation and 0.35 scale.
    /// </summary>
    public virtual Vector3 BikeFront(){//Bike Box Front Middle Point
        return(this.transform.TransformPoint(forwardVector * (bikeBoxSizeZ/2)));
    }

    public virtual Vector3 BikeFrontFloor(){
        return(this.transform.TransformPoint(forwardVector * (bikeBoxSizeZ / 2) - upVector* (bikeBoxSizeZ*floorFactor)));
    }

    public virtual Vector3 BikeLeftFront(){//Bike Box Front Left Point
        return(this.transform.TransformPoint(forwardVector * (bikeBoxSizeZ/2) - rightVector*(bikeBoxSizeX/2)));
    }

    public virtual Vector3 BikeRightFront(){//Bike Box Front Right Point
        return(this.transform.TransformPoint(forwardVector * (bikeBoxSizeZ/2) + rightVector*(bikeBoxSizeX/2)));
    }

    public virtual Vector3 BikeRear(){//Bike Box Rear Middle point
        return(this.transform.TransformPoint(-forwardVector * (bikeBoxSizeZ/2)));
    }     

    public virtual Vector3 BikeForwardDirection(){
        return(this.transform.TransformDirection(forwardVector));
    }

    public virtual Vector3 BikeLeftDirection(){
        return(this.transform.TransformDirection(-rightVector));
    }

    public virtual Vector3 BikeRightDirection(){
        return(this.transform.TransformDirection(rightVector));
    }

    public virtual Vector3 BikeRearDirection(){
        return(this.transform.TransformDirection(-forwardVector));
    }

    public virtual Vector3 BikeRightRear(){
       return (this.transform.TransformPoint(rightVector*(bikeBoxSizeX*0.5f) - forwardVector*(bikeBoxSizeZ*0.5f)));
    }

    public virtual Vector3 BikeLeftRear(){
		   return (this.transform.TransformPoint(-rightVector*(bikeBoxSizeX*0.5f) - forwardVector*(bikeBoxSizeZ*0.5f)));
    }

    public virtual Vector3 BikeRightRearFloor(){
        return (this.transform.TransformPoint(rightVector*(bikeBoxSizeX*0.5f) - forwardVector*(bikeBoxSizeZ*0.5f) - upVector*(bikeBoxSizeY*floorFactor)));
    }

    public virtual Vector3 BikeLeftRearFloor(){
       return (this.transform.TransformPoint(-rightVector*(bikeBoxSizeX*0.5f) - forwardVector*(bikeBoxSizeZ*0.5f) - upVector*(bikeBoxSizeY*floorFactor)));
    }

    /// <summary>
    /// Pivot for turns and the origin of every new wall: 0.3 of the box length behind centre, which
    /// is 1.56 local or about 0.55 in the world.
    /// </summary>
    public virtual Vector3 RotationFixedPoint(){
        return(this.transform.TransformPoint(new Vector3(0,0,-0.3f*bikeBoxSizeZ)));
    }

    /// <summary>
    /// Point 0.75*1.82 ≈ 1.37 beyond the front, used as the origin of the side rays that look ahead
    /// of the bike.
    /// </summary>
    public virtual Vector3 BikeForwardPoint(){
        return BikeFront() + (0.75f)*Length()*BikeForwardDirection();
    }

	/// <summary>
	/// The first call makes W1 with no predecessor, and the first turn moves W1 to previousWall and
	/// makes W2. The second turn sends W1 to the wall layer before shifting, so only the current
	/// wall and the just-finished wall keep the bike's layer.
	/// </summary>
	private void  CreateNewWall (){	
		if(previousWall){
			WallScript auxiliarWallScript = previousWall.GetComponent("WallScript") as WallScript;
			auxiliarWallScript.SetToWallLayer();
		}				
	
		if(currentWall) previousWall = currentWall;


		// Spawned at the pivot with the new heading, so after a turn the new wall starts at the
		// point the bike turned around.
		currentWall  = GameObject.Instantiate(wall, RotationFixedPoint(), this.transform.rotation) as GameObject;
		currentWall.layer  = this.gameObject.layer;
		Color wallColor  = BikeColor();
		wallColor.a  = wallAlpha;
		currentWall.renderer.material.color  = wallColor;
		currentWall.renderer.material.SetColor("_Emission", wallColor);
		
		// Sets the predecessor
		WallScript wallScript  = currentWall.GetComponent("WallScript") as WallScript;
		wallScript.SetPredecessor(previousWall);	
	
	}

    public virtual Component CurrentWallScript(){
        return currentWall.GetComponent("WallScript");
    }

    //Rotates bike 90 degrees left and creates new wall        
    private void  RotateLeft (){
        //Only rotate if enough distance has been driven
        if(distanceSinceLastTurn < minTurnDistance){            
            return;
        }

		// Turns -90 degrees about world up around the rear pivot; RotateRight is the same with
		// +90.
		Vector3 fixedPoint  = RotationFixedPoint();
		this.transform.RotateAround(fixedPoint, Vector3.up, -90);
		CreateNewWall();
		
		// sets the turn sound
		audioSource.PlayOneShot(turnSound);
		// Resetting the distance enforces minTurnDistance, and clearing the poll flag forces a
		// fresh front ray in the new heading.
		distanceSinceLastTurn = 0;
		lastRandomPollSuccesful = false;
	}
	     
	     //Rotates bike 90 degrees right and creates new wall        
    private void  RotateRight (){
        //Only rotate if enough distance has been driven
        if(distanceSinceLastTurn < minTurnDistance){            
            return;
        } 			
		Vector3 fixedPoint  = RotationFixedPoint();
		this.transform.RotateAround(fixedPoint, Vector3.up, 90);
		CreateNewWall();
		audioSource.PlayOneShot(turnSound);
		distanceSinceLastTurn = 0;
		lastRandomPollSuccesful = false;
	}

    /// <summary>
    /// Sets or clears the request: an unpowered bike at or below bumpSpeed cannot turn.
    /// </summary>
    public virtual void  TurnLeft (){        
        turnLeft = powered || speed > bumpSpeed;        
    }

    public virtual void  TurnRight (){        
        turnRight = powered || speed > bumpSpeed; 
	}
	
	/// <summary>
	/// Only a powered, grounded bike jumps, launching at the value last set by SetJumpingSpeed.
	/// </summary>
	public virtual void  Jump (){
        if (!jumping && powered){
            jumping = true;
            verticalSpeed = jumpingSpeed;     
            audioSource.PlayOneShot(jumpSound);       
        }
	}
	
	    //Bike-Wall Collision        
    public virtual void  OnTriggerEnter (){
        // Only the first trigger counts, since alreadyCrashed is set before either branch. An
        // unpowered bike below bumpSpeed stops in place; any other fades its current wall, spawns
        // an explosion, reports to the moderator and destroys itself.
        if (alreadyCrashed){
            return;
        }      
 		alreadyCrashed = true;       
        if (!powered && !(speed >= bumpSpeed)){            
            speed = 0;
        }
        else {
			// Fade wall
			WallScript wallScript  = currentWall.GetComponent("WallScript") as WallScript;
			wallScript.StartFading();
			

			// Create the explosion
			Explosion explosionScript  = GameObject.Instantiate(explosion, this.transform.position, this.transform.rotation) as Explosion;
			explosionScript.renderer.material.SetColor("_TintColor", BikeColor());
	        explosionScript.movingVelocity = BikeForwardDirection()*speed;	
	        SendDeathMessage();
			Destroy(gameObject);
		}			
	}
	
	    private void  SendDeathMessage (){
        // Finds the controller by the object name "Moderator", so that object must exist in the
        // scene.
        GameModerator moderatorScript  = GameObject.Find("Moderator").GetComponent("GameModerator") as GameModerator;
        moderatorScript.BikeCrashed(this);
    }
	
	public virtual Color BikeColor (){
		return bikeColor;
	}

    //RayCast Functions

    private void RandomFrontPoll(){
        // Picks a random point on the local front edge by lerping from the left corner to the
        // right corner with Random.value; for example, 0.25 gives x = -1.05 + 0.25*2.1 = -0.525.
        lastRandomPollOrigin =  forwardVector*(bikeBoxSizeZ/2)+Vector3.Lerp(-rightVector*(bikeBoxSizeX/2), rightVector*(bikeBoxSizeX/2), Random.value);        
        Vector3 worldRandomPollOrigin = transform.TransformPoint(lastRandomPollOrigin);
        Vector3 forwardDirection =  BikeForwardDirection();
        RaycastHit aux = new RaycastHit();        

        Physics.Raycast(worldRandomPollOrigin, forwardDirection, out aux);

        // Replaces the front reading only when the new hit is at least smallError closer; success
        // keeps this origin for later frames.
        if(aux.distance + smallError < frontObstacleDistance){
            lastRandomPollSuccesful = true;               
            frontObstacleRaycastHit = aux;
            frontObstacleDistance = aux.distance;
        }           
        else lastRandomPollSuccesful = false;
    }   

    /// <summary>
    /// Front distance comes either from the kept random origin, cross-checked against the floor
    /// ray, or from the floor ray plus a new random poll. The side rays then start at the rear
    /// floor corners and at BikeForwardPoint.
    /// </summary>
    private void  UpdateProximityVariables (){
	
        Vector3 forwardDirection =  BikeForwardDirection();

        Vector3 worldRandomPollOrigin;
        if(lastRandomPollSuccesful){
            worldRandomPollOrigin = transform.TransformPoint(lastRandomPollOrigin);
            Physics.Raycast(worldRandomPollOrigin, forwardDirection, out frontObstacleRaycastHit);
            frontObstacleDistance = frontObstacleRaycastHit.distance;

            worldRandomPollOrigin = BikeFrontFloor();
            RaycastHit floorTest = new RaycastHit();
            Physics.Raycast(worldRandomPollOrigin, forwardDirection, out floorTest);
            // A closer floor hit wins and drops the random origin, so the next call polls anew.
            if(floorTest.distance < frontObstacleDistance){
                lastRandomPollSuccesful = false;
                Debug.Log("Random Poll failed");
                frontObstacleRaycastHit = floorTest;
                frontObstacleDistance = floorTest.distance;
            }
        }
        else{
            worldRandomPollOrigin = BikeFrontFloor();
            Physics.Raycast(worldRandomPollOrigin, forwardDirection, out frontObstacleRaycastHit);
            frontObstacleDistance = frontObstacleRaycastHit.distance;            
            RandomFrontPoll();
        }
             
        //Front Left       
         worldRandomPollOrigin = BikeLeftRearFloor();
         // forwardDirection is reused to hold the sideways direction; both left rays cast
         // sideways, one from the rear floor corner and one from ahead of the bike.
         forwardDirection = BikeLeftDirection();
         Physics.Raycast(worldRandomPollOrigin, forwardDirection, out leftObstacleRaycastHit);
         leftObstacleDistance = leftObstacleRaycastHit.distance;
		Debug.DrawLine(worldRandomPollOrigin, leftObstacleRaycastHit.point, Color.red);
		 worldRandomPollOrigin = BikeForwardPoint();
         Physics.Raycast(worldRandomPollOrigin, forwardDirection, out forwardLeftObstacleRaycastHit);
         forwardLeftObstacleDistance = forwardLeftObstacleRaycastHit.distance;

        //Front Right       
         worldRandomPollOrigin = BikeRightRearFloor();
         forwardDirection = BikeRightDirection();
         Physics.Raycast(worldRandomPollOrigin, forwardDirection, out rightObstacleRaycastHit);
         rightObstacleDistance = rightObstacleRaycastHit.distance;
		Debug.DrawLine(worldRandomPollOrigin, rightObstacleRaycastHit.point, Color.red);
		 worldRandomPollOrigin = BikeForwardPoint();
         Physics.Raycast(worldRandomPollOrigin, forwardDirection, out forwardRightObstacleRaycastHit);
         forwardRightObstacleDistance = forwardRightObstacleRaycastHit.distance;
    }

    public virtual float FrontObstacleDistance(){//Standard front distance
        return frontObstacleDistance;
    }         

    public virtual float LeftObstacleDistance(){//Left Distance
        return leftObstacleDistance;
    }       

    public virtual float RightObstacleDistance(){//Right Distance
        return rightObstacleDistance;
    }      

    public virtual float ForwardLeftObstacleDistance(){//FrontLeft Distance
        return forwardLeftObstacleDistance;
    }        

    public virtual float ForwardRightObstacleDistance(){//FrontRight Distance
        return forwardRightObstacleDistance;
    }        

    public virtual RaycastHit FrontObstacleRaycastHit(){
        return frontObstacleRaycastHit;
    }       
    
    public virtual RaycastHit LeftObstacleRaycastHit(){
        return leftObstacleRaycastHit;
    }        

    public virtual RaycastHit RightObstacleRaycastHit(){
        return rightObstacleRaycastHit;
    }        

    public virtual RaycastHit ForwardLeftObstacleRaycastHit(){
        return forwardLeftObstacleRaycastHit;
    }        

    public virtual RaycastHit ForwardRightObstacleRaycastHit(){
        return forwardRightObstacleRaycastHit;
    }        

    /// <summary>
    /// Casts straight down from the pivot; UpdateAcceleration uses it while jumping to aim the
    /// bolts at the floor.
    /// </summary>
    public virtual RaycastHit FloorRaycastHit(){
        RaycastHit aux1 = new RaycastHit();
        Physics.Raycast(RotationFixedPoint(), transform.TransformDirection(-upVector), out aux1);
        return(aux1);
    }

    /// <summary>
    /// Returns every collider along the forward line from the front out to distance;
    /// Physics.RaycastAll returns them in no guaranteed order.
    /// </summary>
    public virtual RaycastHit[] FrontRaycastHitBrochette(float distance){
        Vector3 brocheteOrigin = BikeFront();
        Vector3 brocheteDirection = BikeForwardDirection();

        return(Physics.RaycastAll( brocheteOrigin, brocheteDirection ,distance));        
    }
    //UTILITY FUNCTIONS

    public virtual float Speed(){
        return speed;
    }

    public virtual float Drag(){
        return dragFactor;
    }

    /// <summary>
    /// Static and built from the static scale: 5.2*0.35 = 1.82.
    /// </summary>
    public static float Length(){
        return bikeBoxSizeZ * bikeScaleZ;
    }

    public static float Height(){
        return bikeBoxSizeY * bikeScaleY;
    }

    public static float Width(){
        return bikeBoxSizeX * bikeScaleX;
    }

    /// <summary>
    /// Equals BikeForwardDirection()*speed.
    /// </summary>
    public virtual Vector3 Velocity(){
        Vector3 auxVector = transform.TransformDirection(forwardVector);
        auxVector *= speed;
        return auxVector;
    }

    public virtual bool Powered(){
        return powered;
    }
        
    /// <summary>
    /// Powered, this is thrust minus quadratic drag. Unpowered, drag alone grows with v³ plus √v:
    /// about 633 at 55.5, from 3*0.0012337*(7.45+170954), but only about 1.25 at 6.94.
    /// </summary>
    private float AccelerationFunction(float currentSpeed){        
        //Return acceleration at the current speed        
        if (!powered){            
            return -3*dragFactor*(Mathf.Pow(currentSpeed,0.5f) + currentSpeed*currentSpeed*currentSpeed);
        }        
        return bikeAcceleration - dragFactor*currentSpeed*currentSpeed; 
       
    }

    /// <summary>
    /// Only Start sets powered to true, and the guard plays the sound just once.
    /// </summary>
    public virtual void  PowerDown (){        
        if (powered){            
            powered = false;
            audioSource.PlayOneShot(powerDownSound);
        }
    }

    /// <summary>
    /// Instant acceleration at the current speed, not the integrated step that Update uses.
    /// </summary>
    public virtual float AccelerationOutput (){
		return AccelerationFunction(speed);
	}
	
	    //Speed Integration through RK4 method
    private float IntegrateSpeed(float timeStep){
        float k1 = AccelerationFunction(speed);        
        float k2 = AccelerationFunction(speed + (k1 * timeStep)*0.5f);        
        float k3 = AccelerationFunction(speed + (k2 * timeStep)*0.5f);        
        float k4 = AccelerationFunction(speed + (k3 * timeStep));        
        return speed + (k1 + 2*(k2 + k3) + k4)*(timeStep/6);
    }
	
	    /// <summary>
	    /// Three cases in priority order: jumping, then unpowered, then powered on the ground.
	    /// </summary>
	    private void  UpdateAcceleration (){
		// In the air there is no thrust, and both bolts aim at the floor below the pivot with
		// intensity 0.
		if (jumping){		
            bikeAcceleration = 0;			
			var aux1  = FloorRaycastHit();
			Boo.Lang.Runtime.RuntimeServices.SetProperty(leftBoltScript, "target", aux1.point);
			UnityScript.Lang.UnityRuntimeServices.Invoke(leftBoltScript, "EnableLight", new object[]{0}, typeof(MonoBehaviour));
			Boo.Lang.Runtime.RuntimeServices.SetProperty(rightBoltScript, "target", aux1.point);
			UnityScript.Lang.UnityRuntimeServices.Invoke(rightBoltScript, "EnableLight", new object[]{0}, typeof(MonoBehaviour));
		}		
		else if (!powered){
            bikeAcceleration = 0;						
			Boo.Lang.Runtime.RuntimeServices.SetProperty(leftBoltScript, "target", transform.position);
			UnityScript.Lang.UnityRuntimeServices.Invoke(leftBoltScript, "DisableLight", new object[0], typeof(MonoBehaviour));
			Boo.Lang.Runtime.RuntimeServices.SetProperty(rightBoltScript, "target", transform.position);
			UnityScript.Lang.UnityRuntimeServices.Invoke(rightBoltScript, "DisableLight", new object[0], typeof(MonoBehaviour));
        }        
        else { 
            float acceleration_wallLeft, acceleration_wallRight;
            RaycastHit hit;
			// Left and right bonuses add independently, so a bike between two close walls can gain
			// up to 9.6. Bolt intensity is the bonus over 4.8: 0.5 at distance 1.8, or 0.2 beside
			// an arena wall.
			if(LeftObstacleDistance() <= wallAccelerationBonusMaximumDistance){ //If there's a wall near the left at this moment, its acceleration bonus is addedd            
                acceleration_wallLeft = (-(wallAccelerationBonusIncrement/wallAccelerationBonusMaximumDistance)*(LeftObstacleDistance()) +  wallAccelerationBonusIncrement);
                hit = LeftObstacleRaycastHit();
		        if (hit.collider != null && hit.collider.tag == "Arena Wall"){
			       acceleration_wallLeft *= arenaWallBonusFactor;
                }
				Boo.Lang.Runtime.RuntimeServices.SetProperty(leftBoltScript, "target", hit.point);
				UnityScript.Lang.UnityRuntimeServices.Invoke(leftBoltScript, "EnableLight", new object[]{(acceleration_wallLeft / wallAccelerationBonusIncrement)}, typeof(MonoBehaviour));
			}
			else
			{	        
                acceleration_wallLeft = 0;
				Boo.Lang.Runtime.RuntimeServices.SetProperty(leftBoltScript, "target", transform.position);
				UnityScript.Lang.UnityRuntimeServices.Invoke(leftBoltScript, "DisableLight", new object[0], typeof(MonoBehaviour));
			}
            
			if(RightObstacleDistance() <= wallAccelerationBonusMaximumDistance) { //If there's a wall near the right at this moment, its acceleration bonus is addedd				
                acceleration_wallRight = (-(wallAccelerationBonusIncrement/wallAccelerationBonusMaximumDistance)*(RightObstacleDistance())  + wallAccelerationBonusIncrement);
		        hit = RightObstacleRaycastHit();
		        if (hit.collider != null && hit.collider.tag == "Arena Wall"){
			       acceleration_wallRight *= arenaWallBonusFactor;
                }
				Boo.Lang.Runtime.RuntimeServices.SetProperty(rightBoltScript, "target", hit.point);
				UnityScript.Lang.UnityRuntimeServices.Invoke(rightBoltScript, "EnableLight", new object[]{(acceleration_wallRight / wallAccelerationBonusIncrement)}, typeof(MonoBehaviour));
			}
			else{
                acceleration_wallRight = 0;				
				Boo.Lang.Runtime.RuntimeServices.SetProperty(rightBoltScript, "target", transform.position);
				UnityScript.Lang.UnityRuntimeServices.Invoke(rightBoltScript, "DisableLight", new object[0], typeof(MonoBehaviour));
			}
			bikeAcceleration = bikeBaseAcceleration + acceleration_wallLeft + acceleration_wallRight;
		}
	}          
}
