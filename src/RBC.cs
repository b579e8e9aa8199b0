/*
 * Runs once per process, on the first Update in which the session reports being online, and turns
 * the command-line arguments into the current platform, robot, level and start point before
 * loading that level's scene. Arguments are matched without regard to case. A platform word sets a
 * platform name, a robot word sets a robot display name, a level word sets both a product category
 * and a level title, and "sp1" to "sp9" set a zero-based start-point index. A later argument of
 * the same kind overwrites an earlier one. After parsing, the platform argument is applied only
 * when no platform is bound, the product table is chosen by platform, and the level is looked up
 * under the key "product/level".
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//Entry point when opened in RBC
public class RBC : MonoBehaviour
{
	static Dictionary<string, int> levelIndex;
	/// <summary>
	/// Static, so it is shared by every RBC instance in the process; once it is set, any other RBC
	/// component, including one in a later scene, skips parsing.
	/// </summary>
	static bool bHasRBCAlreadyRun = false; //By default this will be false when Unity spawns RBC

	/// <summary>
	/// Parsing is done here rather than once at startup so it can wait for
	/// Session.current.IsOnline(); while offline the check is simply repeated every frame.
	/// </summary>
	void Update()
	{
		if (!bHasRBCAlreadyRun && Session.current.IsOnline())
		{ 	//If a user does not have their internet connected we get unity auto-spawned RBC to not run
			parseRBCData(); //Opens the level / product selection
			// The flag is set only after parseRBCData returns, so if that method throws, the flag
			// stays false and parsing is attempted again on the next frame.
			bHasRBCAlreadyRun = true;
		}

	}

	/// <summary>
	/// Scans every argument, including the executable path at index 0, which matches no case and is
	/// ignored like any unknown argument. Example: "-VEX clawbot sumobotvex sp3" gives platform
	/// "VEX", robot "VEX Clawbot", product "MOVEMENT", level "Sumo Bot" and start point 2.
	/// </summary>
	void parseRBCData()
	{
		string platformName = null;
		string robot = null;
		// Product and level keys stay null unless a level argument is given, and every level case
		// sets both together.
		string m_productKey = null;
		string m_levelKey = null;
		// -1 means no start point was given; in that case LevelInfo.currentStartingPoint is left
		// as it was.
		int startingpoint = -1;

		foreach (string arg in Environment.GetCommandLineArgs())
		{
			// Lowercasing makes "-NXT" and "Nxt" match the same case. Beyond that the match is
			// exact, so "-clawbot" matches nothing, because robot and level words have no dashed
			// form.
			switch (arg.ToLower())
			{
				//platform arguments
				case "-nxt":
				case "nxt":
				{
					platformName = "NXT";
					break;
				}

				case "-vex":
				case "vex":
				{
					platformName = "VEX";
					break;
				}

				case "-tetrix":
				case "tetrix":
				{
					platformName = "Tetrix";
					break;
				}

				//robot arguments
				case "squarebot":
				{
					// The values set in these robot cases are display names that are later passed
					// to RobotInfo.List.Lookup, so each one has to match a name in that list
					// exactly.
					robot = "VEX Squarebot";
					break;
				}

				case "swervebot":
				{
					robot = "VEX Swervebot";
					break;
				}

				case "clawbot":
				{
					robot = "VEX Clawbot";
					break;
				}

				case "rembot":
				{
					robot = "LEGO REMBot";
					break;
				}

				case "rembot_touch":
				{
					robot = "REMBot (w. Touch)";
					break;
				}

				case "ranger":
				{
					robot = "TETRIX Ranger";
					break;
				}

				case "matrix":
				{
					robot = "MATRIX Rover";
					break;
				}

				case "mammalbot":
				{
					robot = "Mammal Bot";
					break;
				}

				case "buggybot":
				{
					robot = "Buggy Bot";
					break;
				}

				case "anemobot":
				{
					robot = "AnemoBot";
					break;
				}

				case "clawbotiq":
				{
					robot = "VEX IQ Clawbot";
					break;
				}

				case "clawbotiq_arm":
				{
					robot = "VEX IQ Clawbot - Arm Up";
					break;
				}

				case "clawbotiq_line":
				{
					robot = "VEX IQ Clawbot - Line Tracking";
					break;
				}

				//product and level arguments
				
				//utility tables:
				case "rvwbilliardstable":
				{
					m_productKey = "UTILITY";
					m_levelKey = "Billiards Challenge";
					break;
				}

				case "rvwdistanceutilitytable_metric":
				{
					m_productKey = "UTILITY";
					m_levelKey = "Metric Distance Utility";
					break;
				}

				case "rvwbilliardstable_imperial":
				{
					m_productKey = "UTILITY";
					m_levelKey = "Imperial Distance Utility";
					break;
				}

				case "rvwgrandchallenge":
				{
					m_productKey = "UTILITY";
					m_levelKey = "RVWGrandChallenge";
					break;
				}

				case "rvwlineutilitytable":
				{
					m_productKey = "UTILITY";
					m_levelKey = "Light Sensor Table";
					break;
				}

				case "rvwminigolf":
				{
					m_productKey = "UTILITY";
					m_levelKey = "Mini Golf Challenge";
					break;
				}

				case "rvwturnutilitytable":
				{
					m_productKey = "UTILITY";
					m_levelKey = "Turn Utility";
					break;
				}

				case "rvwhugetable":
				{
					m_productKey = "UTILITY";
					m_levelKey = "Huge Table";
					break;
				}

				//variable tables:
				case "auto_attendance":
				{
					m_productKey = "VARIABLES";
					m_levelKey = "Auto Attendance";
					break;
				}

				//nxt tables:
				case "bullintheringnxt":
				{
					// The same level title can sit under different products depending on the
					// argument: "bullintheringnxt" gives UTILITY/Bull-in-the-Ring, while
					// "bullintheringvex" gives REMOTE CONTROL/Bull-in-the-Ring. The table these
					// keys are looked up in is chosen by the platform, not by which group of cases
					// the argument belongs to.
					m_productKey = "UTILITY";
					m_levelKey = "Bull-in-the-Ring";
					break;
				}

				case "classictablenxt":
				{
					m_productKey = "UTILITY";
					m_levelKey = "Robotics Academy Challenge";
					break;
				}

				case "firefly_bot_level_1":
				{
					m_productKey = "SENSING";
					m_levelKey = "Firefly Bot 1";
					break;
				}

				case "firefly_bot_level_2":
				{
					m_productKey = "VARIABLES";
					m_levelKey = "Firefly Bot 2";
					break;
				}

				case "labyrinth":
				{
					m_productKey = "MOVEMENT";
					m_levelKey = "Labyrinth Challenge";
					break;
				}

				case "line_runner_level_1":
				{
					m_productKey = "SENSING";
					m_levelKey = "Line Runner 1";
					break;
				}

				case "line_runner_level_2":
				{
					m_productKey = "VARIABLES";
					m_levelKey = "Line Runner 2";
					break;
				}

				case "minefield_level_1":
				{
					m_productKey = "SENSING";
					m_levelKey = "Minefield Challenge 1";
					break;
				}

				case "minefield_level_2":
				{
					m_productKey = "VARIABLES";
					m_levelKey = "Minefield Challenge 2";
					break;
				}

				case "mineremoval":
				{
					m_productKey = "REMOTE CONTROL";
					m_levelKey = "Mine Removal Challenge";
					break;
				}

				case "obstacle_course":
				{
					m_productKey = "SENSING";
					m_levelKey = "Obstacle Course";
					break;
				}

				case "remote_control_turn_button_challenge":
				{
					m_productKey = "REMOTE CONTROL";
					m_levelKey = "Turn Buttons";
					break;
				}

				case "robo_mower_level_1":
				{
					m_productKey = "SENSING";
					m_levelKey = "Robomower (Touch)";
					break;
				}

				case "robo_mower_level_2":
				{
					m_productKey = "SENSING";
					m_levelKey = "Robomower (Ultrasonic)";
					break;
				}

				case "robo_slalom":
				{
					m_productKey = "MOVEMENT";
					m_levelKey = "Robo Slalom";
					break;
				}

				case "robo500_level_1":
				{
					m_productKey = "MOVEMENT";
					m_levelKey = "Robo500 1";
					break;
				}

				case "robo500_level_2":
				{
					m_productKey = "SENSING";
					m_levelKey = "Robo500 2";
					break;
				}

				case "robo500_level_3":
				{
					m_productKey = "SENSING";
					m_levelKey = "Robo500 3";
					break;
				}

				case "robo500_level_4":
				{
					m_productKey = "SENSING";
					m_levelKey = "Robo500 4";
					break;
				}

				case "robocci_level_1":
				{
					m_productKey = "SENSING";
					m_levelKey = "Robocci 1";
					break;
				}

				case "robocci_level_2":
				{
					m_productKey = "SENSING";
					m_levelKey = "Robocci 2";
					break;
				}

				case "roboslalom_level_2":
				{
					m_productKey = "SENSING";
					m_levelKey = "Robo Slalom II";
					break;
				}

				case "robot_acceleration":
				{
					m_productKey = "VARIABLES";
					m_levelKey = "Robot Acceleration";
					break;
				}

				case "soccer":
				{
					m_productKey = "REMOTE CONTROL";
					m_levelKey = "Soccer Challenge";
					break;
				}

				case "sumo_bot":
				{
					m_productKey = "MOVEMENT";
					m_levelKey = "Sumo Bot";
					break;
				}

				case "table_bot_level_1":
				{
					m_productKey = "SENSING";
					m_levelKey = "Table Bot 1";
					break;
				}

				case "table_bot_level_2":
				{
					m_productKey = "SENSING";
					m_levelKey = "Table Bot 2";
					break;
				}

				case "tetrix_sentry_simulation":
				{
					m_productKey = "SENSING";
					m_levelKey = "Sentry Simulation 1";
					break;
				}

				case "tetrix_sentry_simulation_level_2":
				{
					m_productKey = "SENSING";
					m_levelKey = "Sentry Simulation 2";
					break;
				}

				case "tetrix_sentry_simulation_level_3":
				{
					m_productKey = "SENSING";
					m_levelKey = "Sentry Simulation 3";
					break;
				}

				case "warehouse":
				{
					m_productKey = "VARIABLES";
					m_levelKey = "Warehouse Challenge";
					break;
				}

				//vex tables:
				case "basketball_drills":
				{
					m_productKey = "MOVEMENT";
					m_levelKey = "Basketball Drills";
					break;
				}

				case "bullintheringvex":
				{
					m_productKey = "REMOTE CONTROL";
					m_levelKey = "Bull-in-the-Ring";
					break;
				}

				case "classictablevex":
				{
					m_productKey = "UTILITY";
					m_levelKey = "Robotics Academy Challenge";
					break;
				}

				case "driving_straight":
				{
					m_productKey = "MOVEMENT";
					m_levelKey = "Driving Straight I";
					break;
				}

				case "driving_straight_2":
				{
					m_productKey = "MOVEMENT";
					m_levelKey = "Driving Straight II";
					break;
				}

				case "incorporating_functions_level_1":
				{
					m_productKey = "SENSING";
					m_levelKey = "Incorporate Functions I";
					break;
				}

				case "incorporating_functions_level_2":
				{
					m_productKey = "SENSING";
					m_levelKey = "Incorporate Functions II";
					break;
				}

				case "labyrinth_vex":
				{
					m_productKey = "MOVEMENT";
					m_levelKey = "Labyrinth Challenge";
					break;
				}

				case "minefield_remote_control_challenge_vex":
				{
					m_productKey = "REMOTE CONTROL";
					m_levelKey = "Minefield Challenge";
					break;
				}

				case "minefield_traversal":
				{
					m_productKey = "SENSING";
					m_levelKey = "Minefield Traversal";
					break;
				}

				case "optimizing_code":
				{
					m_productKey = "SENSING";
					m_levelKey = "Optimizing Code";
					break;
				}

				case "roboccivex":
				{
					m_productKey = "SENSING";
					m_levelKey = "Robocci";
					break;
				}

				case "robodunk_vex":
				{
					m_productKey = "REMOTE CONTROL";
					m_levelKey = "Robo-Dunk";
					break;
				}

				case "robodunk2_vex":
				{
					m_productKey = "REMOTE CONTROL";
					m_levelKey = "Robo-Dunk 2";
					break;
				}

				case "robowriter_vex":
				{
					m_productKey = "REMOTE CONTROL";
					m_levelKey = "RoboWriter";
					break;
				}

				case "roboslalomvex_level_1":
				{
					m_productKey = "REMOTE CONTROL";
					m_levelKey = "Robo Slalom I";
					break;
				}

				case "roboslalomvex_level_2":
				{
					m_productKey = "SENSING";
					m_levelKey = "Robo Slalom II";
					break;
				}

				case "roboslalomvex_level_3":
				{
					m_productKey = "SENSING";
					m_levelKey = "Robo Slalom III";
					break;
				}

				case "round_up_vex":
				{
					m_productKey = "REMOTE CONTROL";
					m_levelKey = "Round Up";
					break;
				}

				case "sentry_simulation_level_1":
				{
					m_productKey = "MOVEMENT";
					m_levelKey = "Sentry Simulation I";
					break;
				}

				case "sentry_simulation_level_2":
				{
					m_productKey = "SENSING";
					m_levelKey = "Sentry Simulation II";
					break;
				}

				case "sentry_simulation_level_3":
				{
					m_productKey = "SENSING";
					m_levelKey = "Sentry Simulation III";
					break;
				}

				case "simulated_acceleration":
				{
					m_productKey = "MOVEMENT";
					m_levelKey = "Simulated Acceleration";
					break;
				}

				case "sonicscanner":
				{
					m_productKey = "SENSING";
					m_levelKey = "Sonic Scanner";
					break;
				}

				case "speedsound":
				{
					m_productKey = "SENSING";
					m_levelKey = "Speed of Sound";
					break;
				}

				case "sumobotvex":
				{
					m_productKey = "MOVEMENT";
					m_levelKey = "Sumo Bot";
					break;
				}

				case "tablebotvex":
				{
					m_productKey = "SENSING";
					m_levelKey = "Table Bot";
					break;
				}

				case "turn_buttons_vex":
				{
					m_productKey = "REMOTE CONTROL";
					m_levelKey = "Turn Buttons";
					break;
				}


				case "sp1":
				{
					// sp1 to sp9 map to indices 0 to 8 in the level's startpoints array.
					startingpoint = 0;
					break;
				}

				case "sp2":
				{
					startingpoint = 1;
					break;
				}

				case "sp3":
				{
					startingpoint = 2;
					break;
				}

				case "sp4":
				{
					startingpoint = 3;
					break;
				}

				case "sp5":
				{
					startingpoint = 4;
					break;
				}

				case "sp6":
				{
					startingpoint = 5;
					break;
				}

				case "sp7":
				{
					startingpoint = 6;
					break;
				}

				case "sp8":
				{
					startingpoint = 7;
					break;
				}

				case "sp9":
				{
					startingpoint = 8;
					break;
				}
			}
		}

		//if platform specified, override PlatformType
		if (platformName != null)
		{
			// A platform argument only takes effect when BinderData.PlatformType is NONE; when a
			// platform is already bound, the argument is ignored.
			if (BinderData.PlatformType == TPlatformType.NONE) {
				PlatformInfo.current = PlatformInfo.List.Lookup(platformName);
			}
		}

		//if robot is not specified, do nothing
		if(robot != null)
		{
			// When the lookup fails, the code logs a warning and falls back to the first robot in
			// the list, so a misspelled robot name still leaves a robot selected.
			RobotInfo.current = RobotInfo.List.Lookup(robot);

			//this fallback will notify the user the robot was not found, and switch to the first robot
			if (RobotInfo.current == null)
			{
				Debug.LogWarning("Could not find robot named "+robot);
				RobotInfo.current = RobotInfo.List[0];
			}
		}

		//get the product list, depending on which platform we have.
		switch (PlatformInfo.current.id)
		{
			case TPlatformType.TETRIX:
			case TPlatformType.NXT:
			{
				ProductInfo.current = ProductInfo.ReadFromResource("Tables/nxt"); 
				break;
			}
			
			case TPlatformType.MATRIX:
			case TPlatformType.VEX:
			{
				ProductInfo.current = ProductInfo.ReadFromResource("Tables/vex"); 
				break;
			}
			
			default:
			{
				// The rest of this method still runs after Application.Quit returns, with
				// ProductInfo.current keeping whatever value it had before.
				Debug.LogError("Unknown product type; cannot load menu product data!");
				Application.Quit();
				break;
			}
		}

		//if there is a level to open, open it
		if (ProductInfo.current != null)
		{
			// A start-point argument without a level argument has no effect, because it is only
			// consulted inside this branch.
			if (m_productKey != null && m_levelKey != null)
			{
				// Builds the lookup key, for example "sumobotvex" becomes "MOVEMENT/Sumo Bot".
				m_levelKey = m_productKey + "/" + m_levelKey;

				LevelInfo.current = ProductInfo.current.levels.Lookup(m_levelKey);
				if(LevelInfo.current != null)
				{
					if (startingpoint >= 0)
					{
						// Out-of-range index example: sp9 on a level with three start points gives
						// index 8, which is not below 3, so a warning is logged and the level
						// still loads with the start point unchanged.
						if (startingpoint < LevelInfo.current.startpoints.Length)
						{
							LevelInfo.currentStartingPoint = LevelInfo.current.startpoints[startingpoint];
						}
						else
						{
							Debug.LogWarning ("Invalid start point for this level");
						}
					}
					// The start point is assigned before the scene load call, and the load is
					// reached only when the level lookup succeeded.
					LevelInfo.current.scene.Load();
				}
				else
				{
					// The message shows the combined "product/level" key, because m_levelKey was
					// overwritten with it above.
					Debug.LogWarning("Could not find level called "+m_levelKey);
				}
			}
		}
		else
		{
			// Reached when ProductInfo.current is null after the switch, whether or not a level
			// was requested on the command line.
			Debug.LogWarning("Could not load product info");
		}
	}
}
