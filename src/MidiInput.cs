/*
 * Turns note presses from up to two MIDI keyboards into per-player arrays of key velocities that
 * other components can read. Start attaches note-on and note-off handlers to every MIDI device,
 * both those already connected and those added later. The first note played on a device claims
 * player 1 for that device's product name, and a note from a different product name claims player
 * 2. After that, the ten black keys from C#3 to A#4 on each keyboard write into that player's
 * array, and releasing a key resets its slot to zero.
 */
using UnityEngine;
using Minis;
using UnityEngine.InputSystem;

//there is no unified class that represents any instrument, so this class mediates the different MIDI instruments
public class MidiInput : MonoBehaviour
{
	/// <summary>
	/// Slot i belongs to the i-th black key from C#3 to A#4 in order. It holds the last note-on
	/// velocity while the key is down and 0 after release.
	/// </summary>
	public float[] windPlayer1 = new float[10];
	public float[] windPlayer2 = new float[10];
	/// <summary>
	/// Counts the keyboards given to players. It stops at 2 because of the check in the note-on
	/// handler.
	/// </summary>
	public int numMidiKeyboards = 0;
	/// <summary>
	/// Product names of player 1's and player 2's keyboards, filled in by the first note each
	/// keyboard plays rather than when it connects.
	/// </summary>
	public string[] midiKeyboards = new string[] { "", "" };
	
	// Use this for initialization
	void Start ()
	{
		// Hooks each keyboard that is added, and below those already connected
		System.Action<InputDevice, InputDeviceChange> on_device_change = (device, change) =>
			{
				// Only additions are handled, so removing a device detaches nothing.
				if (change != InputDeviceChange.Added)
					return;

				// Devices that are not MIDI devices, such as a mouse or computer keyboard, get no
				// handlers.
				var midiDevice = device as MidiDevice;
				if (midiDevice == null)
					return;

				midiDevice.onWillNoteOn += (note, velocity) =>
					{
						if (numMidiKeyboards < 2) {

							//one keyboard put in player 1
							if (numMidiKeyboards == 0) {
								// The first note from any MIDI device gives player 1 to that
								// device's product name.
								midiKeyboards [0] = note.device.description.product;
								numMidiKeyboards++;
								}
							//a different keyboard put in player 2
							else if (midiKeyboards [0] != note.device.description.product) {
								// Players are told apart by product name alone, so a second unit
								// of the same model matches slot 0 and plays as player 1.
								midiKeyboards [1] = note.device.description.product;
								numMidiKeyboards++;
								}

						} //end if we need to set up the keyboards


						// This runs after registration, so the note that claims a keyboard is also
						// recorded.
						if (midiKeyboards[0] == note.device.description.product) {
							// For example, D#4 on player 1's keyboard stores its velocity in
							// windPlayer1[6]. White keys and other octaves fall to default and
							// change nothing.
							switch (note.shortDisplayName) 
							{
							case "C#3":
								windPlayer1 [0] = velocity;
								break;
							case "D#3":
								windPlayer1 [1] = velocity;
								break;
							case "F#3":
								windPlayer1 [2] = velocity;
								break;
							case "G#3":
								windPlayer1 [3] = velocity;
								break;
							case "A#3":
								windPlayer1 [4] = velocity;
								break;
							case "C#4":
								windPlayer1 [5] = velocity;
								break;
							case "D#4":
								windPlayer1 [6] = velocity;
								break;
							case "F#4":
								windPlayer1 [7] = velocity;
								break;
							case "G#4":
								windPlayer1 [8] = velocity;
								break;
							case "A#4":
								windPlayer1 [9] = velocity;
								break;
							default:
								break;
							}
						} //end if this is player 1's keyboard

						//player 2
						else if (midiKeyboards[1] == note.device.description.product) {
							switch (note.shortDisplayName) 
							{
							case "C#3":
								windPlayer2 [0] = velocity;
								break;
							case "D#3":
								windPlayer2 [1] = velocity;
								break;
							case "F#3":
								windPlayer2 [2] = velocity;
								break;
							case "G#3":
								windPlayer2 [3] = velocity;
								break;
							case "A#3":
								windPlayer2 [4] = velocity;
								break;
							case "C#4":
								windPlayer2 [5] = velocity;
								break;
							case "D#4":
								windPlayer2 [6] = velocity;
								break;
							case "F#4":
								windPlayer2 [7] = velocity;
								break;
							case "G#4":
								windPlayer2 [8] = velocity;
								break;
							case "A#4":
								windPlayer2 [9] = velocity;
								break;
							default:
								break;
							}
						} //end if we're player 2

					}; //end setting up on will note on


				// Release clears the same slot that note-on set, so the arrays show only keys that
				// are held down.
				midiDevice.onWillNoteOff += (note) =>
					{

						if (midiKeyboards[0]  == note.device.description.product) {
							switch (note.shortDisplayName)
							{
							case "C#3":
								windPlayer1 [0] = 0.0f;
								break;
							case "D#3":
								windPlayer1 [1] = 0.0f;
								break;
							case "F#3":
								windPlayer1 [2] = 0.0f;
								break;
							case "G#3":
								windPlayer1 [3] = 0.0f;
								break;
							case "A#3":
								windPlayer1 [4] = 0.0f;
								break;
							case "C#4":
								windPlayer1 [5] = 0.0f;
								break;
							case "D#4":
								windPlayer1 [6] = 0.0f;
								break;
							case "F#4":
								windPlayer1 [7] = 0.0f;
								break;
							case "G#4":
								windPlayer1 [8] = 0.0f;
								break;
							case "A#4":
								windPlayer1 [9] = 0.0f;
								break;
							default:
								break;
							}
						}
						else if (midiKeyboards[1]  == note.device.description.product) {
							switch (note.shortDisplayName)
							{
							case "C#3":
								windPlayer2 [0] = 0.0f;
								break;
							case "D#3":
								windPlayer2 [1] = 0.0f;
								break;
							case "F#3":
								windPlayer2 [2] = 0.0f;
								break;
							case "G#3":
								windPlayer2 [3] = 0.0f;
								break;
							case "A#3":
								windPlayer2 [4] = 0.0f;
								break;
							case "C#4":
								windPlayer2 [5] = 0.0f;
								break;
							case "D#4":
								windPlayer2 [6] = 0.0f;
								break;
							case "F#4":
								windPlayer2 [7] = 0.0f;
								break;
							case "G#4":
								windPlayer2 [8] = 0.0f;
								break;
							case "A#4":
								windPlayer2 [9] = 0.0f;
								break;
							default:
								break;
							}
						}


					}; //end binding funciton for when notes are off

			}; //end binding function for when devices detected
		// The handler is subscribed first and then replayed as Added for devices already present,
		// so keyboards plugged in before Start also get handlers.
		InputSystem.onDeviceChange += on_device_change;
		foreach (InputDevice device in InputSystem.devices)
			on_device_change (device, InputDeviceChange.Added);
		
	} //end start
	
} //end class def
