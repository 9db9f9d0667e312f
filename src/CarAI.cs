/*
 * Controls one traffic car on a three-lane road, driven by Unity's per-frame Update and physics
 * collision callbacks. Update reads shared static state (MotoControl.currentPostion,
 * Common.isPause, Common.isCrash, Common.gameRoad, CarControl heights). It hides the car once the
 * player has passed it, keeps a straight car centred in its lane, and runs a lane change when the
 * car comes within startToTurnDistance of the player. A lane change steps through isTurn, then
 * startToRestore, then turnCompleted, then changeMaterialsFinished, while the body texture blinks
 * a turn signal. OnCollisionEnter pushes overlapping cars apart using carLength, and
 * SolveCarTrunConflict cancels lane changes that would clash with a nearby car.
 */
using UnityEngine;

public class CarAI : MonoBehaviour {

	/// <summary>
	/// Units per second, applied only inside the Common.isCrash block of Update. With the half-turn
	/// rotation used there, local back is world +z.
	/// </summary>
	public float speed;
	
	/// <summary>
	/// Requests a lane change. Update clears it when the car reaches the new lane centre, and
	/// SolveCarTrunConflict clears it when a neighbour blocks the move.
	/// </summary>
	public bool isTurn;
	
	/// <summary>
	/// Also picks which texture slot blinks: 0 (left) uses index 0 and 1 (right) uses index 2.
	/// </summary>
	public int turnDirection;
	// 0: left, 1: right

	
	public int color;
	// 1: black, 2: blue, 3: red, 4: white, 5: yellow

	public int size;
	// 1: small, 2: middle, 3: bigger, 4: bus
	
	public int roadway;
	// 1, 2, 3
	
	
	
	private float turnLightShiftDelay = 0.2f;
	// time delay for twinkling

	private float turnDelay;
	// time delay for turning
	
	private float turnLightShift;
	// timer for turning light twinkling
	
		
	public float startToTurnDistance;
	
	/// <summary>
	/// Stays true after the lane change, so the turning block in Update keeps running. This lets
	/// the plain texture be restored exactly once.
	/// </summary>
	public bool turnCompleted;
	// sign for turn is done
	
	public bool changeMaterialsFinished;
	// sign for decrating original materials
	
	private float rotateOffset = 4f;
	
	/// <summary>
	/// Lane centre x indexed by roadway - 1: roadway 1 gives -2, roadway 2 gives 0, roadway 3 gives
	/// 2. A roadway outside 1..3 would index out of range.
	/// </summary>
	private float[] carStandardPostionX = new float[3]{-2f, 0f, 2f};
	
	/// <summary>
	/// Car length by size - 1, used to space cars. A size 1 car and a size 4 car are kept (4 + 12)
	/// / 2 + 1 = 9 units apart, centre to centre.
	/// </summary>
	public static float[] carLength = new float[4]{4f, 5f, 9f, 12f};
	
	/* textures for car*/
	public Texture[] car1Black;
	/// <summary>
	/// Each of these arrays, like car1Black above, is chosen by size (prefix digit) and color.
	/// Index 1 is the texture shown when no signal blinks, and index 0 or 2 alternates with it for
	/// a left or right turn, so every array needs at least three entries.
	/// </summary>
	public Texture[] car1Blue;
	public Texture[] car1Red;
	public Texture[] car1White;
	public Texture[] car1Yellow;
	
	public Texture[] car2Black;
	public Texture[] car2Blue;
	public Texture[] car2Red;
	public Texture[] car2White;
	public Texture[] car2Yellow;
	
	public Texture[] car3Black;
	public Texture[] car3Blue;
	public Texture[] car3Red;
	public Texture[] car3White;
	public Texture[] car3Yellow;
	
	public Texture[] car4Black;
	public Texture[] car4Blue;
	public Texture[] car4Red;
	public Texture[] car4White;
	public Texture[] car4Yellow;
	
	
	
	
	/// <summary>
	/// Once true, the steering rotation stops and the rotation eases back toward straight. Nothing
	/// in this class clears it again.
	/// </summary>
	public bool startToRestore;
	
	/// <summary>
	/// Gates all of Update. This class only ever sets it to false.
	/// </summary>
	public bool isEnable;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
		
		if (!isEnable) {
			return;
		}
		
		// Culls the car when the player is more than 30 units past it, e.g. player z 150 and car z
		// 115 gives 35. This runs before the pause check, so culling happens even while paused.
		if (MotoControl.currentPostion.z - this.transform.position.z > 30) {
			BoxCollider[] bs = this.transform.GetComponentsInChildren<BoxCollider>();
			foreach (BoxCollider b in bs) {
				b.enabled = false;
			}
			// Only the renderer on this GameObject is hidden; child renderers are not touched
			// here.
			this.transform.renderer.enabled = false;
			isEnable = false;
			return;
		}
		
		/*the game is pause*/
		if (Common.isPause) {
			return;
		}
		
		/*solve the car goes up the bridge*/
		if (Common.isCrash) {
			// Pins the height to the shared car height, or to a per-road height for size 4, before
			// moving the car.
			this.transform.position = new Vector3(this.transform.position.x, CarControl.initCarY, this.transform.position.z);
			if (size == 4) {
				this.transform.position = new Vector3(this.transform.position.x, CarControl.car4Y[Common.gameRoad], this.transform.position.z);
			}
			// This is the only place in Update where speed moves the car along the road.
			this.transform.Translate(Vector3.back * speed * Time.deltaTime);
			
		}
		
		/*if the car is straight*/
		if (!isTurn) {
			// Snaps a straight car to its lane centre every frame, e.g. roadway 3 gives x = 2.
			this.transform.position = new Vector3(carStandardPostionX[roadway - 1], this.transform.position.y, 
				this.transform.position.z);
			// Quaternion(0,1,0,0) is a half turn about Y. Under it, local right points to world -x
			// and local left to world +x, which is why the left turn below lowers x.
			this.transform.rotation = new Quaternion(0, 1, 0, 0);
		}
		
		
		/*if the car is going to turn*/
		if (isTurn || turnCompleted) {
			
			/*if the car is near the standard point*/
			if (this.transform.position.z - MotoControl.currentPostion.z <= startToTurnDistance) {
				
				// The turning phase starts once the car is at most startToTurnDistance ahead of
				// the player, and it also runs once the car is behind. The blink timer only
				// advances inside this window.
				this.turnLightShift += Time.deltaTime;
				
				
				/*if direcion is left*/
				if (this.turnDirection == 0) {
					
					// While the turn is unfinished, the car yaws at 4 * 1.5 = 6 degrees per second
					// until restoring begins, and slides 0.8 units per second toward lower x.
					if (!turnCompleted) {
						if (!startToRestore) {
							this.transform.Rotate(0f, -rotateOffset * Time.deltaTime * 1.5f, 0f);
						}
						this.transform.Translate(Vector3.right * Time.deltaTime * 0.8f);
					}
					
					// A Slerp with t = deltaTime covers only a fraction of the remaining angle
					// each frame. The exact straight rotation is set by the straight-car block
					// once isTurn is cleared.
					if (startToRestore) {
						this.transform.rotation = Quaternion.Slerp(this.transform.rotation, 
							new Quaternion(0, 1, 0, 0), Time.deltaTime);	
					}
					
					// Lane 2 to lane 1: straightening begins halfway, at x <= -1, and the move
					// completes at x <= -2, where x and roadway are snapped to lane 1. A left turn
					// from roadway 1 has no branch here.
					if (roadway == 2) {
						
						
						
						if (this.transform.position.x <= carStandardPostionX[0] / 2) {
							this.startToRestore = true;
						}
						
						if (this.transform.position.x <= carStandardPostionX[0]) {
							this.turnCompleted = true;
							this.transform.position = new Vector3(carStandardPostionX[0], this.transform.position.y, 
								this.transform.position.z);
							this.roadway = 1;
							this.isTurn = false;
						} 
					} 
					else if (roadway == 3) {
						
						
						
						// Lane 3 to lane 2: straightening begins at x <= 1 (half of lane 3's
						// centre), and the move completes at x <= 0.
						if (this.transform.position.x <= carStandardPostionX[2] / 2) {
							this.startToRestore = true;
						}
						
						if (this.transform.position.x <= carStandardPostionX[1]) {
							this.turnCompleted = true;
							this.transform.position = new Vector3(carStandardPostionX[1], this.transform.position.y, 
								this.transform.position.z);
							this.roadway = 2;
							this.isTurn = false;
						}
					}
					
				} 
				
				/* if direction is right*/
				else if (this.turnDirection == 1) {
						
					
					// Mirror of the left turn: the car yaws the other way and slides toward higher
					// x.
					if (!turnCompleted) {
						if (!startToRestore) {
							this.transform.Rotate(0f, rotateOffset * Time.deltaTime * 1.5f, 0f);
						}
						this.transform.Translate(Vector3.left * Time.deltaTime * 0.8f);
					}
					
					
					if (startToRestore) {
						this.transform.rotation = Quaternion.Slerp(this.transform.rotation, 
							new Quaternion(0, 1, 0, 0), Time.deltaTime);	
					}
					
					// Lane 1 to lane 2: straightening begins at x >= -1 and the move completes at
					// x >= 0.
					if (roadway == 1) {
						
						if (this.transform.position.x >= carStandardPostionX[0] / 2) {
							this.startToRestore = true;
						}
						
						if (this.transform.position.x >= carStandardPostionX[1]) {
							this.turnCompleted = true;
							this.transform.position = new Vector3(carStandardPostionX[1], this.transform.position.y, 
								this.transform.position.z);
							this.roadway = 2;
							this.isTurn = false;
						} 
						
					} 
					else if (roadway == 2) {
						
						// Lane 2 to lane 3: straightening begins at x >= 1 and the move completes
						// at x >= 2. A right turn from roadway 3 has no branch here.
						if (this.transform.position.x >= carStandardPostionX[2] / 2) {
							this.startToRestore = true;
						}
						
						if (this.transform.position.x >= carStandardPostionX[2]) {
							this.turnCompleted = true;
							this.transform.position = new Vector3(carStandardPostionX[2], this.transform.position.y, 
								this.transform.position.z);
							this.roadway = 3;
							this.isTurn = false;
						}
						
					}
				}
				
				
				
				/*new textures */
				if (!changeMaterialsFinished) {
					// Texture slot for the blinking signal. It stays 0 if turnDirection is neither
					// 0 nor 1.
					int dir = 0;
					if (this.turnDirection == 0) {
						dir = 0;
					}
					else if (this.turnDirection == 1) {
						dir = 2;
					}
					
					// Dispatches on color, then size. All 20 cases use the same logic with their
					// own array. A color or size outside the documented values leaves the texture
					// alone and changeMaterialsFinished false.
					switch (this.color) {
					
						/*black car*/
						case 1: {
							switch (this.size) {
								
								case 1: {
									// After the lane change, the plain texture goes on once and
									// changeMaterialsFinished is set, so this whole texture block
									// is skipped from then on.
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car1Black[1];
										this.changeMaterialsFinished = true;
									}
									else {
										// Each time the timer passes 0.2 s it resets to zero,
										// dropping any overshoot, and the texture toggles between
										// [dir] and [1]. This is roughly every 12 to 13 frames at
										// 60 frames per second. The comparison is by reference, so
										// a texture that is neither one switches to [dir] first.
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car1Black[dir])
												this.transform.renderer.materials[0].mainTexture = this.car1Black[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car1Black[dir];
										}
									}
									break;
								}
							
								case 2: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car2Black[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car2Black[dir])
												this.transform.renderer.materials[0].mainTexture = this.car2Black[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car2Black[dir];
										}
									}
									break;
								}
							
								case 3: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car3Black[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car3Black[dir])
												this.transform.renderer.materials[0].mainTexture = this.car3Black[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car3Black[dir];
										}
									}
									break;
								}
							
								case 4: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car4Black[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car4Black[dir])
												this.transform.renderer.materials[0].mainTexture = this.car4Black[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car4Black[dir];
										}
									}
									break;
								}
							}
							break;
						}
						
	
							
						
						/*blue car*/
						case 2: {
							// Same toggle as the black car, using the car1Blue to car4Blue arrays
							// chosen by size.
							switch (this.size) {
								
								case 1: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car1Blue[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car1Blue[dir])
												this.transform.renderer.materials[0].mainTexture = this.car1Blue[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car1Blue[dir];
										}
									}
									break;
								}
							
								case 2: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car2Blue[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car2Blue[dir])
												this.transform.renderer.materials[0].mainTexture = this.car2Blue[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car2Blue[dir];
										}
									}
									break;
								}
							
								case 3: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car3Blue[1];
										this.changeMaterialsFinished = true; 
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car3Blue[dir])
												this.transform.renderer.materials[0].mainTexture = this.car3Blue[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car3Blue[dir];
										}
									}
									break;
								}
							
								case 4: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car4Blue[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car4Blue[dir])
												this.transform.renderer.materials[0].mainTexture = this.car4Blue[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car4Blue[dir];
										}
									}
									break;
								}
							}
							break;
						}		
							
							
							
							
							/* red car */
						case 3: {
							// Same toggle for red, using the car1Red to car4Red arrays.
							switch (this.size) {
								case 1: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car1Red[1];
										this.changeMaterialsFinished = true; 
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car1Red[dir])
												this.transform.renderer.materials[0].mainTexture = this.car1Red[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car1Red[dir];
										}
									}
									break;
								}
								
								case 2: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car2Red[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car2Red[dir])
												this.transform.renderer.materials[0].mainTexture = this.car2Red[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car2Red[dir];
										}
									}
									break;
								}
								
								case 3: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car3Red[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car3Red[dir])
												this.transform.renderer.materials[0].mainTexture = this.car3Red[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car3Red[dir];
										}
									}
									break;
								}
								
								case 4: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car4Red[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car4Red[dir])
												this.transform.renderer.materials[0].mainTexture = this.car4Red[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car4Red[dir];
										}
									}
									break;
								}
							}
							break;
						}
						
						
						/* whilte car */
						case 4: {
							// Same toggle for white, using the car1White to car4White arrays.
							switch (this.size) {
								case 1: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car1White[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car1White[dir])
												this.transform.renderer.materials[0].mainTexture = this.car1White[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car1White[dir];
										}
									}
									break;
								}
								
								case 2: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car2White[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car2White[dir])
												this.transform.renderer.materials[0].mainTexture = this.car2White[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car2White[dir];
										}
									}
									break;
								}
								
								case 3: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car3White[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car3White[dir])
												this.transform.renderer.materials[0].mainTexture = this.car3White[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car3White[dir];
										}
									}
									break;
								}
								
								case 4: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car4White[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car4White[dir])
												this.transform.renderer.materials[0].mainTexture = this.car4White[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car4White[dir];
										}
									}
									break;
								}
							}
							break;
						}
						
						
						
						
						/* yellow car */
						case 5: {
							// Same toggle for yellow, using the car1Yellow to car4Yellow arrays.
							switch (this.size) {
								case 1: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car1Yellow[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car1Yellow[dir])
												this.transform.renderer.materials[0].mainTexture = this.car1Yellow[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car1Yellow[dir];
										}
									}
									break;
								}
								
								case 2: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car2Yellow[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car2Yellow[dir])
												this.transform.renderer.materials[0].mainTexture = this.car2Yellow[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car2Yellow[dir];
										}
									}
									break;
								}
								
								case 3: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car3Yellow[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car3Yellow[dir])
												this.transform.renderer.materials[0].mainTexture = this.car3Yellow[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car3Yellow[dir];
										}
									}
									break;
								}
								
								case 4: {
									if (turnCompleted) {
										this.transform.renderer.materials[0].mainTexture = this.car4Yellow[1];
										this.changeMaterialsFinished = true;
									}
									else {
										if (this.turnLightShift > this.turnLightShiftDelay) {
											this.turnLightShift = 0f;
											if (this.transform.renderer.materials[0].mainTexture == this.car4Yellow[dir])
												this.transform.renderer.materials[0].mainTexture = this.car4Yellow[1];
											else
												this.transform.renderer.materials[0].mainTexture = this.car4Yellow[dir];
										}
									}
									break;
								}
							}
							break;
						}
					}
				}
			}
		} 
	}
	
	/// <summary>
	/// Separates two cars on contact by moving only this car along z, so they sit half their
	/// combined length plus 1 apart.
	/// </summary>
	void OnCollisionEnter (Collision col) {
		// The other object must carry CarAI, because its size is read below.
		if (col.gameObject.tag == "car") {
			CarAI bc = col.gameObject.GetComponent<CarAI>();
			// Equal z counts as ahead. Example: this size 2 car (length 5) at z 100 hits a size 3
			// car (length 9) at z 98, and is moved to 98 + (5 + 9) / 2 + 1 = 106.
			if (this.transform.position.z >= col.gameObject.transform.position.z) {
print("OnCollisionEnter AI");
				
				this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 
					col.gameObject.transform.position.z + (carLength[this.size - 1] + carLength[bc.size - 1]) / 2 + 1);
			}
			else {
				
				// A car that is behind is pushed back by the same gap, e.g. to 98 - 8 = 90 in the
				// example above.
				this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 
					col.gameObject.transform.position.z - (carLength[this.size - 1] + carLength[bc.size - 1]) / 2 - 1);
			}
		}
	}
	
	
	/// <summary>
	/// Cancels this car's lane change, and sometimes the neighbour's too, when a car in an adjacent
	/// lane is close enough along z to clash.
	/// </summary>
	void SolveCarTrunConflict () {
		// The list includes this car itself. It never matches a rule below, because each rule
		// needs a different roadway.
		GameObject[] cars = GameObject.FindGameObjectsWithTag("car");
		CarAI cc;
		foreach (GameObject g in cars) {
			cc = g.GetComponent<CarAI>();
			
			// Two size 1 cars clash when their z values differ by less than 5. Because the test
			// also needs this.isTurn, no further cars are checked once this car's turn is
			// cancelled.
			if (Mathf.Abs(this.transform.position.z - g.transform.position.z) < (carLength[this.size - 1] + carLength[cc.size - 1]) / 2 + 1 && this.isTurn) {
				// Lane 1 turning car: it yields to a straight lane 2 car, and both cancel if the
				// lane 2 car turns left toward lane 1. It also yields to any turning lane 3 car.
				// This car's own direction is not checked.
				if (this.roadway == 1) {
					if (cc.roadway == 2 && !cc.isTurn) {
						this.isTurn = false;
					}
					else if (cc.roadway == 2 && cc.isTurn && cc.turnDirection == 0) {
						this.isTurn = false;
						cc.isTurn = false;
					}
					else if (cc.roadway == 3 && cc.isTurn) {
						this.isTurn = false;
					}
				}
				else if (this.roadway == 2) {
					// Lane 2 turning car: only its own direction is checked. Heading toward the
					// lane 1 or lane 3 neighbour cancels both cars, whether or not the neighbour
					// was turning.
					if (cc.roadway == 1 && this.turnDirection == 0) {
						this.isTurn = false;
						cc.isTurn = false;
					}
					else if (cc.roadway == 3 && this.turnDirection == 1) {
						this.isTurn = false;
						cc.isTurn = false;
					}
				}
				else if (this.roadway == 3) {
					// Lane 3 mirrors lane 1: it yields to a straight lane 2 car, both cancel if
					// the lane 2 car turns right toward lane 3, and it yields to any turning lane
					// 1 car.
					if (cc.roadway == 2 && !cc.isTurn) {
						this.isTurn = false;
					}
					else if (cc.roadway == 2 && cc.isTurn && cc.turnDirection == 1) {
						this.isTurn = false;
						cc.isTurn = false;
					}
					else if (cc.roadway == 1 && cc.isTurn) {
						this.isTurn = false;
					}
				}
			}
		}
	}
	

}
