/*
 * Builds a fully configured race vehicle from one shared prefab for a given driver. CreateVehicle
 * instantiates the prefab, loads the driver's model, and aligns the wheel meshes to the physics
 * wheels. It then applies textures and HUD registration, and tunes or strips components according
 * to the driver's mode (bot, local player or remote player) and the race mode. Surface settings
 * come from GetTrackSurfaceSettings, which picks the single-player or GameManager track table. The
 * local player's spawn is announced through OnLocalPlayerSpawned once that vehicle is fully set
 * up.
 */
using Prime31.ZestKit;
using UnityEngine;

public static class VehicleFactory {

	public delegate void EventHandler( Transform car );
	/// <summary>
	/// Raised only for the local player's vehicle, at the end of its setup, with the root transform
	/// of the new vehicle.
	/// </summary>
	public static event EventHandler OnLocalPlayerSpawned;

	/// <summary>
	/// Returns the new vehicle GameObject for any mode; an unexpected mode is only logged, and that
	/// vehicle keeps the general setup with no mode-specific changes.
	/// </summary>
	public static GameObject CreateVehicle( DriverInfo driver ) {
		GameManager gameManager = GameManager.Instance;
		RaceMode raceMode = gameManager.raceMode;

		GameObject prefab = Resources.Load<GameObject>( "Vehicle Factory/vehicle base" );
		GameObject go = GameObject.Instantiate( prefab );
		VehicleController vc = go.GetComponent<VehicleController>();

		// Init runs before anything is assigned to vc, and LoadVehicle must run before vc.model is
		// read below.
		vc.Init();
		#region -- store and setup parameter
		vc.racer.driver = driver;

		vc.LoadVehicle( driver.mode, driver.vehicle );

		// May be null for a mode combination the lookup does not handle, and that value is passed
		// to every wheel's Setup.
		var surface = GetTrackSurfaceSettings( driver.mode,
											raceMode,
											gameManager.trackId );

		// Assumes four wheels, so vc.model.wheels, wheelSizes and vc.wheels each need at least
		// four entries.
		for (int i = 0; i < 4; i++) {
			vc.wheelMeshes[ i ] = vc.model.wheels[ i ];
			Transform transW = vc.wheels[ i ].transform;
			Transform transM = vc.wheelMeshes[ i ].transform;
			// Copies the mesh pose onto the physics wheel, then parents the mesh under it so the
			// mesh follows the wheel while keeping its place.
			transW.position = transM.position;
			transW.rotation = transM.rotation;
			transW.localScale = transM.localScale; 
			transM.parent = transW;
			
			vc.wheels[ i ].Setup( surface );
			vc.wheels[ i ].radius = vc.model.wheelSizes[ i ];	// needed to get exact wheel radius after remove body mesh
		}

		// All components are fetched up front because later sections destroy some of them; Unity
		// defers Destroy to the end of the frame, so these references stay usable for the rest of
		// this method.
		VehicleDynamics vDyn = go.GetComponent<VehicleDynamics>();
		Wing[] vWings = go.GetComponents<Wing>();
		Axles vAxles = go.GetComponent<Axles>();
		Rubberbanding rubberband = go.GetComponent<Rubberbanding>();
		Drivetrain mDrivetrain = go.GetComponent<Drivetrain>();
		PlayerVehicleInput vPlayerInput = go.GetComponent<PlayerVehicleInput>();
		Rigidbody vRigidbody = go.GetComponent<Rigidbody>();
		NetworkRigidbody vNetworkRigidbody = go.GetComponent<NetworkRigidbody>();
		WelmeniaPlayerSteering pSteering = go.GetComponent<WelmeniaPlayerSteering>();
		VehicleAudio vAudio = go.GetComponent<VehicleAudio>();
		BotVehicleInput botVehicleInput = go.GetComponent<BotVehicleInput>();
		BotVehicleAI botVehicleAI = go.GetComponent<BotVehicleAI>();

		#endregion
		#region -- general setup stuff

		go.name = driver.mode + " vehicle";

		// the lookAts will be the horizons over which the car rolls in and out for maximum drama and
		// gravity - compensation
		vc.camLookAts = vc.model.camLookAts;

		#endregion
		#region -- Correction for Lookat phenomen

		// Only entries 1 to 3 are tied to the rigidbody by joints, so camLookAts needs at least
		// four entries.
		vc.camLookAts[ 1 ].GetComponent<ConfigurableJoint>().connectedBody = vRigidbody;

		vc.camLookAts[ 2 ].GetComponent<ConfigurableJoint>().connectedBody = vRigidbody;

		vc.camLookAts[ 3 ].GetComponent<ConfigurableJoint>().connectedBody = vRigidbody;
	
		#endregion
		#region -- body texturing

		var bodyTexture = driver.vehicle.GetBodyTexture( true );

		Texture2D normalmap = driver.vehicle.GetNormalmap( true );

		vc.SetGlossLevel( driver.vehicle.gloss );


		vc.ApplyTextures( bodyTexture, normalmap );
		vc.ApplyCosmetics( driver.cosmeticInfo );

		#endregion
		#region -- apply other setups

		vDyn.SetCenterOfMass( vc.model.centreOfMass );
		// Demo races are kept off the minimap and standings widgets.
		if( ( raceMode != RaceMode.demo ) ) {
			gameManager.HUD.widgets.minimap.registerCar( vc );
			gameManager.HUD.widgets.standings.registerCar( vc );
		}
		
		#endregion
		#region -- remove unwanted components

		// Network sync components are only kept in multiplayer.
		if( ( raceMode != RaceMode.multiplayer ) ) {
			GameObject.Destroy( go.GetComponent< PhotonView >() );
			GameObject.Destroy( vNetworkRigidbody );
		}

		#endregion
		#region some adjustments for bots
		// Each case overrides prefab defaults; values not assigned here keep whatever the prefab
		// and LoadVehicle set.
		switch( driver.mode ) {
		case VehicleMode.bot:
			GameObject.Destroy(go.GetComponent<CarDamage>());
			botVehicleInput.steerFactor = 1;
			// Bots steer 20% harder in multiplayer, 1.2 instead of 1.
			if(raceMode == RaceMode.multiplayer)
			{
				botVehicleInput.steerFactor = 1.2f;
			}
			vRigidbody.mass = 600;
			vRigidbody.drag = 0.001f;

			vDyn.LoadTireUpgrades( 13 );
			vAxles.frontAxle.suspensionTravel = 0.15f;
			vAxles.frontAxle.suspensionRate = 1500;
			vAxles.frontAxle.bumpRate = 275;
			vAxles.frontAxle.forwardGripFactor = 6;
			vAxles.frontAxle.sidewaysGripFactor = 5;
			vAxles.frontAxle.optimalTiresPressure = 0;
        
			vAxles.rearAxle.suspensionTravel = 0.14f;
			vAxles.rearAxle.suspensionRate = 25000;
			vAxles.rearAxle.bumpRate = 1250;
			vAxles.rearAxle.reboundRate = 3500;
			vAxles.rearAxle.fastBumpFactor = 0.15f;
			vAxles.rearAxle.sidewaysGripFactor = 5;
			vAxles.rearAxle.optimalTiresPressure = 0;

			vAxles.frontAxle.leftWheel.maxSteeringAngle = 40;
			vAxles.frontAxle.rightWheel.maxSteeringAngle = 40;
			vAxles.rearAxle.leftWheel.maxSteeringAngle = 10;
			vAxles.rearAxle.rightWheel.maxSteeringAngle = 10;

			mDrivetrain.maxTorque = 650;
			mDrivetrain.drivetrainInertia = 0.1f;
			mDrivetrain.engineFrictionFactor = 0.001f;
			mDrivetrain.gearRatios = new float[] {
				-2, 0, // reverse and neutral gear
				2, 1.6f, 1.2f, 1  };						// gears
			mDrivetrain.gear = 1;

			vAudio.engineThrottlePitchFactor = 1;

			vWings[0].dragCoefficient = 1;
			vWings[0].area = 0.4f;
			vWings[0].downForce = 5;

			botVehicleInput.enabled = true;
			botVehicleAI.enabled = true;
			botVehicleAI.DedectionFrequency = 0.2f;
			botVehicleAI.CollisionAvoidAngle = 30;
			botVehicleAI.CollisionAvoidFactor = 0.1f;

			GameObject.Destroy(vPlayerInput);
			GameObject.Destroy(pSteering);
			GameObject.Destroy(rubberband);
			GameObject.Destroy(go.GetComponent<PhotonView>());
			GameObject.Destroy( vNetworkRigidbody );
			GameObject.Destroy( vc.vehicleHUD );

			// to prevent colliding racers
			for(int i = 0; i < vc.model.colliders.Length; i++)
			{
				// Puts bot colliders on layer 10, which keeps racers from colliding.
				vc.model.colliders[i].layer = 10;
			}

			break;
		case VehicleMode.player:
		
			// Removes the floating position marker from the player's own car; only other cars show
			// one.
			GameObject.Destroy(go.GetComponentInChildren<VehicleMarker>().gameObject);
			vc.vehicleHUD.Init();
			GameManager.Instance.HUD.widgets.rearViewMirror.Init(vc.rearViewCam);
			
// Track settings			
			float frictionFactor = gameManager.track.engineFriction;
			// Vehicle aero is subtracted from the track's engine friction, e.g. 0.01 − 0.002 gives
			// 0.008.
			mDrivetrain.engineFrictionFactor = frictionFactor - driver.vehicle.aero;

			vPlayerInput.scrubbingBrakePower =  gameManager.track.scrubbingPower;
			rubberband.maxTorqueBonus = gameManager.track.rubberbandingTorqueBonus;

			// The local car is simulated locally, so its NetworkRigidbody is switched off and set
			// to zero interpolation and extrapolation, and its bot input is given player-like
			// smoothing.
			if( ( raceMode == RaceMode.multiplayer ) ) {
				vWings[0].downForce = 10;
				botVehicleInput.smoothInput = true;
				botVehicleInput.steerFactor = 1;
				vNetworkRigidbody.enabled = false;

				// Do no interpolation or extrapolation on the local client's remote instance
				vNetworkRigidbody.m_InterpolationBackTime = 0;
                vNetworkRigidbody.m_ExtrapolationLimit = 0;
            }

			// An empty LayerMask matches no layers, so the bot AI on the player's car detects no
			// racers.
			botVehicleAI.racerDetectLayer = new LayerMask();
			vPlayerInput.tiltSensitivity = gameManager.settingsMenu.GetTiltSteeringSetting();
			vPlayerInput.touchSensitivity = gameManager.settingsMenu.GetTouchSteeringSetting();

// Vehicle upgrades			
			mDrivetrain.maxPower = driver.vehicle.upgrades[ 0 ].setting;
			vDyn.LoadTireUpgrades( Mathf.RoundToInt( driver.vehicle.upgrades[ 1 ].setting ) );
			vRigidbody.mass = driver.vehicle.upgrades[ 2 ].setting;

// Vehicle advanced settings
			if( rubberband != null )
				rubberband.SetBaseEnginePower( mDrivetrain.maxPower );

			if( rubberband != null )
				rubberband.SetBaseTorquePower( mDrivetrain.maxTorque );

			// Each AdvTuningParameters entry holds the front value in x and the rear value in y;
			// entry 8 instead feeds steering at high speed (x) and at low speed (y).
			vAxles.frontAxle.sidewaysGripFactor = driver.vehicle.AdvTuningParameters( 0 ).x;
			vAxles.frontAxle.suspensionTravel = driver.vehicle.AdvTuningParameters( 1 ).x;
			vAxles.frontAxle.suspensionRate = driver.vehicle.AdvTuningParameters( 2 ).x;
			vAxles.frontAxle.bumpRate = driver.vehicle.AdvTuningParameters( 3 ).x;
			vAxles.frontAxle.reboundRate = driver.vehicle.AdvTuningParameters( 4 ).x;
			vAxles.frontAxle.fastBumpFactor = driver.vehicle.AdvTuningParameters( 5 ).x;
			vAxles.frontAxle.fastReboundFactor = driver.vehicle.AdvTuningParameters( 6 ).x;
			vAxles.frontAxle.antiRollBarRate = driver.vehicle.AdvTuningParameters( 7 ).x;
			pSteering.FastMaxSteering = driver.vehicle.AdvTuningParameters( 8 ).x;
			vAxles.frontAxle.brakeFrictionTorque = driver.vehicle.AdvTuningParameters( 9 ).x;


			vAxles.rearAxle.sidewaysGripFactor = driver.vehicle.AdvTuningParameters( 0 ).y;
			vAxles.rearAxle.suspensionTravel = driver.vehicle.AdvTuningParameters( 1 ).y;
			vAxles.rearAxle.suspensionRate = driver.vehicle.AdvTuningParameters( 2 ).y;
			vAxles.rearAxle.bumpRate = driver.vehicle.AdvTuningParameters( 3 ).y;
			vAxles.rearAxle.reboundRate = driver.vehicle.AdvTuningParameters( 4 ).y;
			vAxles.rearAxle.fastBumpFactor = driver.vehicle.AdvTuningParameters( 5 ).y;
			vAxles.rearAxle.fastReboundFactor = driver.vehicle.AdvTuningParameters( 6 ).y;
			vAxles.rearAxle.antiRollBarRate = driver.vehicle.AdvTuningParameters( 7 ).y;
			pSteering.SlowMaxSteering = driver.vehicle.AdvTuningParameters( 8 ).y;
			vAxles.rearAxle.brakeFrictionTorque = driver.vehicle.AdvTuningParameters( 9 ).y;


// Set collider collision exceptions
			for( int i = 0; i < vc.model.colliders.Length; i++ )
				vc.model.colliders[ i ].layer = 18;
		
			// Fired last so subscribers get a vehicle that is fully configured.
			if( OnLocalPlayerSpawned != null )
				OnLocalPlayerSpawned( go.transform );

			break;
		// Remote cars are reduced to a visual body: physics, input, AI, audio and HUD components
		// are removed, and position comes from NetworkRigidbody with 0.5 seconds of interpolation
		// and extrapolation.
		case VehicleMode.remotePlayer:
			// Removed by type name string rather than generic type.
			GameObject.Destroy(go.GetComponent( "CarDamage" ) );
			vRigidbody.mass = 100;

			// Replaces the removed wheel simulation as the way the wheels animate.
			go.AddComponent< WheelsAnimation >();
			
			vNetworkRigidbody.enabled = true;
			vNetworkRigidbody.m_InterpolationBackTime = 0.5d;
            vNetworkRigidbody.m_ExtrapolationLimit = 0.5d;
			GameObject.Destroy(vAxles.frontAxle.leftWheel);
			GameObject.Destroy(vAxles.frontAxle.rightWheel);
			GameObject.Destroy(vAxles.rearAxle.leftWheel);
			GameObject.Destroy(vAxles.rearAxle.rightWheel);
			GameObject.Destroy(vAxles);
			GameObject.Destroy(vWings[0]);
			GameObject.Destroy(mDrivetrain);
			GameObject.Destroy(vDyn);
			GameObject.Destroy(rubberband);
			GameObject.Destroy(vPlayerInput);
			GameObject.Destroy(botVehicleInput);
			GameObject.Destroy(pSteering);
			GameObject.Destroy(vAudio);
			GameObject.Destroy(go.GetComponent<Recoverer>());
			GameObject.Destroy(botVehicleAI);
			GameObject.Destroy(go.GetComponent<flightLimiter>());
			GameObject.Destroy( vc.vehicleHUD );
			
			// The physics wheels in vc.wheels are removed too, after the axle references to
			// wheels.
			foreach( Wheel wheel in vc.wheels )
				GameObject.Destroy( wheel );
			// to prevent colliding racers
			for (int i = 0; i < vc.model.colliders.Length; i++)
			{
				vc.model.colliders[i].layer = 10; 
			}
			break;

		default:
			Debug.Log("Factory has created a vehicle in unexpected mode! " + driver.mode);
			break;
		}
		#endregion
		return go;
	}

	/// <summary>
	/// Returns null and logs for an unhandled mode pair. trackId must be a valid index into the
	/// table that is chosen.
	/// </summary>
	static Surface GetTrackSurfaceSettings( VehicleMode vehicleMode,
											RaceMode raceMode,
											int trackId ) {
		switch( vehicleMode ) {
		case VehicleMode.player:
			// The offline modes read SinglePlayerManager's table, and the online and timed modes
			// read GameManager's.
			switch( raceMode ) {
			case RaceMode.champ:
			case RaceMode.singleplayer:
			case RaceMode.demo:
				return SinglePlayerManager.Instance.trackSettings[ trackId ].playerTrackSurfaceSettings;
			case RaceMode.multiplayer:
			case RaceMode.qualify:
			case RaceMode.practice:
			case RaceMode.hotLap:
                return GameManager.Instance.tracks[ trackId ].playerTrackSurfaceSettings;
			default:
				Debug.Log( "GetTrackSettings() ignored because of unexpected raceMode " + raceMode );
				return null;
			}
		case VehicleMode.bot:
			// Bots are handled only in the offline modes and in multiplayer; qualify, practice and
			// hotLap return null for them.
			switch( raceMode ) {
			case RaceMode.champ:
			case RaceMode.singleplayer:
			case RaceMode.demo:
				return SinglePlayerManager.Instance.trackSettings[ trackId ].botTrackSurfaceSettings;
			case RaceMode.multiplayer:
				return GameManager.Instance.tracks[ trackId ].botTrackSurfaceSettings;
			default:
				Debug.Log( "GetTrackSettings() ignored because of unexpected raceMode " + raceMode );
				return null;
			}
		case VehicleMode.remotePlayer:
			// Remote players use the player surface from GameManager's table in every race mode.
			return GameManager.Instance.tracks[ trackId ].playerTrackSurfaceSettings;
		default:
			Debug.Log( "GetTrackSettings() ignored because of unexpected vehicleMode " + vehicleMode );
			return null;
		}
	}
}
