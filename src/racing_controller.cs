using UnityEngine;

public class racing_controller : MonoBehaviour {
	public int current_row;
	public int offset_check = 1;
	public int leveled_offset  = 13;
	public int not_leveled_offset = 13;
	public float offset_check2 = 0;
	public float length_check_collider=0;
	float z_size;
	public bool r1_1 ;
	public bool r1_2;

	public bool r2_1 ;
	public bool r2_2;

	public bool r3_1 ;
	public bool r3_2;

	public bool r4_1 ;
	public bool r4_2;

	bool braking;
Vector3 postion_car;

	MouseCarController ms;
	public float angular_Rest_drag = 7;

	GameObject cube;
	public float temp_f;
	public float delta_dist;
	public float angul1 = 30;
	public float angle_vel2 = 0.8f;
	public float divider = 8;
	public bool isInForward;
	float hp;
	// Use this for initialization
	void Start () {

		//creating the virtual probe
		/*
		 * creating the vitual probe i used for detecting the end postion of car in 
		 * target direction	*/

		cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.GetComponent<Renderer>().enabled = false;
        cube.GetComponent<BoxCollider>().isTrigger = true;

		cube.AddComponent<emergency_brake>();
		cube.GetComponent<emergency_brake>().racing_car = gameObject;
		// This copies z_size before it is read from MouseCarController below, so the probe gets
		// the field's default value, not the car size.
		cube.GetComponent<emergency_brake>().z_size = z_size;

		//initial the car size
		z_size = GetComponent<MouseCarController>().z_size;

		
		//for repetitive rests control acceleration settins

		//store default amounts of accelration
        hp = GetComponent<Drivetrain>().maxPower;

		//default currnet row is equal the 3 ( middle row)
		current_row = 3;

		//length if racing car vitual probe
		if(length_check_collider == 0)
		{
			length_check_collider = 3;
		}
		ms = GetComponent<MouseCarController>();


	


	}
	
	// Update is called once per frame
	void Update () {
		postion_car = transform.position;
		// The distance is measured in 3D between the car and the player's car; more than 100 units
		// ahead lowers speed and power.
		delta_dist = Vector3.Distance (transform.position , ApplicationModel.car.transform.position);
		//distance between car and player_car
		/*
		 * the simulation of moving model in grid(lattices)
		 * consider we have 4 columns If it be just 4 row in middle of train
		 * first row  align whit middle of lane in left side and the second row
		 * align with middle of lane in the right site and the path that are 
		 * more than four path whether row change in to other rwos and due to this 
		 * the four rwo comes in first lane like a grid
		 * and the first of target_1 comes in to the first row and they are not 
		 * move to other row the 2 ,3 4 and target_1 comes in to first row always
		*/


		if(current_row ==1)
		{
			row1_action();
			ms.target_1= ms.d1.transform; // trget is moved to d1 
			
		}

		if(current_row ==2)
		{
			row2_action();
			ms.target_1= ms.d2.transform;// trget is moved to d2 
			
		}

		if(current_row ==3)
		{
			row3_action();
			ms.target_1= ms.d3.transform;// trget is moved to d3 
			
		}

		if(current_row ==4)
		{
			row4_action();
			ms.target_1= ms.d4.transform;// trget is moved to d4 
			
		}
		dynamic_controller();
		
	}
	void dynamic_controller ()
	{
		// Being ahead is judged only on z, so the track is taken to run along positive z.
		if(transform.position.z > ApplicationModel.car.transform.position.z )
			isInForward =true;
		else
			isInForward =false;
		float pcX;
		float yaw;
		pcX = postion_car.x;
		yaw = transform.eulerAngles.y;
		//braking for controll the speed of rocket car in forward phase
		//in back site the rocket car is ahead of racing cart and it has not nead to breack
		braking = false;
		if(isInForward)
		{
			if(delta_dist > 100   )
			{
				// Ahead and far away: both speed and power are lowered so the player can catch up,
				// for example max_speed 200 gives 30.
				transform.GetComponent<MouseCarController>().random_velocity = GetComponent<spcification>().max_speed /4 - 20 ; 
				GetComponent<Drivetrain>().maxPower = hp - 50 ;
			}
			else
			{
				transform.GetComponent<MouseCarController>().random_velocity = GetComponent<spcification>().max_speed /4 ; 
				GetComponent<Drivetrain>().maxPower = hp ;
				
			}

		}
		if(!isInForward)
		{
			// Behind the player: speed and power are raised above the defaults so the car can
			// catch up.
			transform.GetComponent<MouseCarController>().random_velocity = GetComponent<spcification>().max_speed /4 + 15; 
			GetComponent<Drivetrain>().maxPower = hp + 50;
		}

		if(current_row ==1)
		{
			if( pcX > 2.75f && pcX < 4.74f && (yaw > 358 || yaw < 2) )
			{
				
				ms.follow_offset = leveled_offset;
				GetComponent<Rigidbody>().angularDrag = angular_Rest_drag;

			}
			else
			{
				GetComponent<Rigidbody>().angularDrag = 1;
				ms.follow_offset = not_leveled_offset;
				// Braking is set when the car is near lane centre 3 but still turned, so the x
				// clamp below is skipped and sideways motion can go on.
				if(pcX > ( 3.0f - 1) && pcX < ( 3.0f + 1.0f) )
				{
					braking = true;
				}
				
			}	
		}
		else if(current_row == 2)
		{
			if( pcX > -1.19f && pcX < 1.19f && (yaw > 358 || yaw < 2) )
			{
				
				ms.follow_offset = leveled_offset;
				GetComponent<Rigidbody>().angularDrag = angular_Rest_drag;

			}
			else
			{
				GetComponent<Rigidbody>().angularDrag = 1;
				ms.follow_offset = not_leveled_offset;
				if(pcX > -1.19f && pcX < 1.19f )
				{
					braking = true;
				}
				
			}	
		}
		else if(current_row == 3)
		{
			if( pcX > -4.64f && pcX < -2.64f && (yaw > 358 || yaw < 2) )
			{		
				ms.follow_offset = leveled_offset;
				GetComponent<Rigidbody>().angularDrag = angular_Rest_drag;
			}
			else
			{
				GetComponent<Rigidbody>().angularDrag = 1;
				ms.follow_offset = not_leveled_offset;
				if(pcX > -4f && pcX < -2f )
				{
					braking = true;
				}
				
			}	
		}





		else if(current_row == 4)
		{
			if( pcX >( - 7 - 1 ) && pcX < ( - 7 + 1) && (yaw > 358 || yaw < 2) )
			{
				
				ms.follow_offset = leveled_offset;
				GetComponent<Rigidbody>().angularDrag = angular_Rest_drag;
			}
			else
			{
				GetComponent<Rigidbody>().angularDrag = 1;
				ms.follow_offset = not_leveled_offset;
				if(pcX > ( -7f - 0.5f) && pcX < ( -7f + 0.5f) )
				{
					braking = true;
				}
				
			}	
		}
	
		//reduce velocity of train....where train is earlier or is not in same row
		if(!braking)
		{
			// Sideways speed is capped at plus or minus divider, 8 by default, so lane changes
			// stay smooth.
			Vector3 v = GetComponent<Rigidbody>().velocity;
			 
			if(v.x >divider )
			{
				v.x = divider ;
				
			}
			if(v.x < -divider)
			{
				v.x = -divider;
				
			}
			gameObject.GetComponent<Rigidbody>().velocity = v;
		}
		
		
		//reduce speed of cart in turns
		if(yaw > angul1 && yaw < angul1 + 15)
		{
			Vector3 v = transform.eulerAngles;
			v.y = angul1;
			transform.eulerAngles = v;
		}
		// Mirrors the check above for left turns, snapping to 360 - angul1, 330 by default.
		if(yaw < (360 - angul1) && yaw > (360 - angul1) - 15 )
		{
			Vector3 v = transform.eulerAngles;
			v.y = 360 - angul1;
			transform.eulerAngles = v;
		}

		Vector3 av = GetComponent<Rigidbody>().angularVelocity;
		// Angular velocity is only written back when it is clipped, so the physics result is kept
		// otherwise.
		if(av.y> angle_vel2)
		{
			av.y =angle_vel2;
			GetComponent<Rigidbody>().angularVelocity = av;
		}
		if(av.y < -angle_vel2)
		{
			av.y = -angle_vel2;
			GetComponent<Rigidbody>().angularVelocity = av;
		}
	}
	/// <summary>
	/// Checks a box as long as the car at the current z in the given lane; an unknown lane uses x =
	/// 0.
	/// </summary>
	bool is_row_side_emty(int row)
	{
		float lane_x= 0;
		float pcZ = postion_car.z;
		if(row == 1)
		{
			lane_x = 3.75f;
		}
		if(row == 2)
		{
			lane_x = .19f;
		}
		if(row == 3)
		{
			lane_x = -3.64f;
		}
		if(row == 4)
		{
			lane_x = -7;
		}
		// Any collider in the box counts as blocked, the car's own body included if it overlaps
		// the box.
		return !Physics.CheckBox(new Vector3(lane_x, .8f, pcZ), new Vector3(1.3f,.5f,(z_size / 2)));
	}
	void row1_action()
	{
		r1_1 =isEmty(1,1);//check that first vitual probe area of row1 is empty
		//response the first cell of row1 is empty
		if(r1_1)
		{
			
			ms.Continue_motion();
		}
		//response the first cell of row1 is not empty
		else
		{
			//check that first vitual probe area or row2 is empty
			r2_1 = isEmty(2,1);
			if(!r2_1)
			{
				//check that first vitual probe area or row3 is empty
				r3_1 = isEmty(3,1);
				if(!r3_1)
				{
					//check that first vitual probe area or row4 is empty
					r4_1 = isEmty(4,1);
				}
			}
			//response the first cell of row2 is empty
			if(r2_1)
			{
				if(is_row_side_emty(2))
				{
					//racing car comes in row2 to maintain its forward motion
					current_row = 2;
				}
			}
			//response the first cell of row3 is empty
			else if(r3_1 && is_row_side_emty(2) && is_row_side_emty(3))
			{
				//racing car comes in row3 to maintain its forward motion
				current_row = 3;
				ms.brake(.5f);
			}
			//response the first cell of row4 is empty
			else if(r4_1 && is_row_side_emty(2) && is_row_side_emty(3)&& is_row_side_emty(4))
			{
				//racing car comes in row4 to maintain its forward motion
				current_row = 4;
				ms.brake(.5f);
			}

		}
	}

	//this action ae work in the case that racing car should stay in earlier cell of row
	void row2_action()
	{
		r2_1 =isEmty(2,1);//check that first vitual probe area of row2 is empty
		//response the first cell of row2 is empty
		if(r2_1)
		{
			
			ms.Continue_motion();
		}
		else
		{
			r1_1 = isEmty(1,1);
			r3_1 = isEmty(3,1);
			if(r1_1 && r3_1)
			{
				r1_2 = isEmty(1,2);
				r3_2 = isEmty(3,2);
				if(r1_2 && r3_2)
				{

					float angleY=Mathf.DeltaAngle(0,transform.eulerAngles.y);
				
					// The yaw is taken from -180 to 180, so with both sides clear a heading of 0 or
					// more picks row 3 and one below 0 picks row 1.
					if(angleY >=0 && is_row_side_emty(3))
						current_row = 3;
					
					else 
					{
						if(is_row_side_emty(1))
							current_row = 1;
					}
				}
				else
				{
					if(r1_2 && is_row_side_emty(1))
					{
						//this action if forward cart is balance in row2

						current_row = 1;
					}
					else if(r3_2 && is_row_side_emty(3) )
					{
						//this action if forward cart is balance in row3

						current_row = 3;
					}
					else
					{
						// Both lanes are clear just ahead but blocked further on, so the car
						// brakes and stays in its row.
						ms.brake(1);
					}
				}
			}
			else if(r1_1 && is_row_side_emty(1))
			{
				current_row =1;
			}
			else if(r3_1 && is_row_side_emty(3))
			{
				current_row =3;
			}
			
		}
	}

	void row3_action()
	{
		r3_1 =isEmty(3,1);//check that first vitual probe area of row3 is empty
		//response the first cell of row3 is empty
		if(r3_1)
		{
			
			ms.Continue_motion();
		}
		else
		{
			r2_1 = isEmty(2,1);
			r4_1 = isEmty(4,1);
			if(r2_1 && r4_1)
			{
				r2_2 = isEmty(2,2);
				r4_2 = isEmty(4,2);
				if(r2_2 && r4_2)
				{
					
					float angleY=Mathf.DeltaAngle(0,transform.eulerAngles.y);
					
					// With the strict greater-than, a yaw of exactly 0 falls through to row 2.
					if(angleY > 0 && is_row_side_emty(4))
						current_row = 4;
					
					else 
					{
						if(is_row_side_emty(2))
							current_row = 2;
					}
				}
				else
				{
					if(r2_2 && is_row_side_emty(2))
					{
						//this action if forward cart is balance in row2
						
						current_row = 2;
					}
					else if(r4_2 && is_row_side_emty(4) )
					{
						//this action if forward cart is balance in row4
						
						current_row = 4;
					}
					else
					{
						ms.brake(1);
					}
				}
				
			}
			else if(r2_1 && is_row_side_emty(2))
			{
				current_row =2;
			}
			else if(r4_1 && is_row_side_emty(4))
			{
				current_row =4;
			}

		}
	}
	void row4_action()
	{
		r4_1 =isEmty(4,1);//check that first vitual probe area of row4 is empty
		//response the first cell of row4 is empty
		if(r4_1)
		{
			
			ms.Continue_motion();
		}
		else
		{
			
			r3_1 = isEmty(3,1);
			if(!r3_1)
			{
				r2_1 = isEmty(2,1);
				if(!r2_1)
				{
					r1_1 = isEmty(1,1);
				}
			}
			if(r3_1)
			{
				if(is_row_side_emty(3))
				{
					//racing car comes in row3 to maintain its forward motion
					current_row = 3;
				}
				else
				{
					ms.brake(1);
				}
			}
			else if(r2_1 && is_row_side_emty(2) && is_row_side_emty(3))
			{
				//racing car comes in row2 to maintain its forward motion
				current_row = 2;
				ms.brake(1);
			}
			else if(r1_1 && is_row_side_emty(2) && is_row_side_emty(3)&& is_row_side_emty(1))
			{
				//racing car comes in row1 to maintain its forward motion
				current_row = 1;
				ms.brake(1f);
			}

		}
	}
	/// <summary>
	/// row picks the lane centre x; cell sets the probe distance, where 1 is the near cell and 2 the
	/// far one.
	/// </summary>
	bool isEmty (int row , int cell)
	{
		
		float lane_x = 0;
		
		if(row == 1)
		{
			lane_x = 3.75f;
		}
		if(row == 2)
		{
			lane_x = .19f;
		}
		if(row == 3)
		{
			lane_x = -3.64f;
		}
		if(row == 4)
		{
			lane_x = -7;
		}


		//racing car speed 
		offset_check2 = 1 + (GetComponent<Drivetrain>().velo / 8f );
		length_check_collider = offset_check2;

		float pc = postion_car.z + (z_size/2) ;
		// Example with z_size 4, velo 16 and cell 1: pc = z + 2, mid = pc + 3 + 3 + 0.5 = z + 8.5.
		float mid_probe = pc + length_check_collider * cell + offset_check2 + 0.5f * cell;
		
		// The probe cube sits just ahead of the front bumper in the car's own lane, not in the
		// lane being checked.
		cube.transform.position = new Vector3(postion_car.x , 0.7f, pc + 0.4f + temp_f);
		cube.transform.localScale = new Vector3(1.5f , 0.3f, 0.15f);



		// length_check_collider is used as the half extent, so the box is twice that long along z.
		return !Physics.CheckBox(new Vector3(lane_x, .8f, mid_probe), new Vector3(1.3f,.5f,(length_check_collider)));

	}

	void OnTriggerEnter(Collider other)
	{
		// Matched by object name, so any object named "finish" ends the race for this car.
		if(other.gameObject.name == "finish")
		{
			ApplicationModel.isRacing_car_finished = true;
		}
	}
	

}
