/*
 * Builds and dresses a player character from outfit choices saved in PlayerPrefs, and turns the
 * saved color choices into stat bonuses on the GameManager. MakeCharacter replaces the given
 * object with a fresh boy or girl prefab. It then runs one pass per outfit slot over the model's
 * direct children, showing or hiding parts by tag and loading a texture whose name is built from
 * the slot, variant, gender and color values. AdjustedCharacter runs most of the same passes on an
 * existing character, so it can follow later PlayerPrefs changes without recreating the model. Up
 * reads the color keys listed in nameItems and adds to either player's speed, goal or strong
 * totals, and the component survives scene loads so the same instance keeps serving these calls.
 */
using UnityEngine;

public class CharacterCustom : MonoBehaviour {
	//Model
	public GameObject BoyModel;
	/// <summary>
	/// MakeCharacter uses this prefab whenever isBoy is not 1, including when the key was never
	/// saved, because GetInt then returns 0.
	/// </summary>
	public GameObject GirlModel;
	/// <summary>
	/// PlayerPrefs keys in a fixed order: isBoy at index 0, then each slot followed by its color
	/// key, so every even index from 2 to 28 is a color key. Up reads keys by index, so inserting,
	/// removing or moving an entry changes which keys it scores.
	/// </summary>
	public string[] nameItems = new string[]{"isBoy","Hair","ColorHair","Hat","ColorHat","Eye","ColorEye","Glass","ColorGlass","Body","ColorBody","LeftHandThing","ColorLeftHandThing","RightHandThing","ColorRightHandThing","Racket","ColorRacket","Shirt","ColorShirt","Quan","ColorQuan","TatLeft","ColorTatLeft","TatRight","ColorTatRight","ShoeLeft","ColorShoeLeft","ShoeRight","ColorShoeRight"};
	/// <summary>
	/// Allocated in Start with length 29, the same as nameItems.
	/// </summary>
	public int[] p1;
	public int[] p2;
	/// <summary>
	/// Twelve color codes, written in both short and full hex form.
	/// </summary>
	public string[] StringColors = new string[]{"#FFF","#000","#00FF21","#00FFFF","#0000FF","#BD8D68","#615828","#0A6A6E","#0A9A77","#FF00F7","#FF0000","#FFFF00"};
	/// <summary>
	/// Keeps this object alive when a new scene loads, so its prefab references and arrays stay
	/// available to later scenes.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad  (this);
	}
	// Use this for initialization
	void Start () {
		// Start runs once for the object's lifetime, and the object persists across scenes, so
		// these arrays are allocated only once. Any values set in the Inspector are replaced by
		// zeros.
		p1 = new int[29];
		p2 = new int[29];
	}
	/// <summary>
	/// Character is passed by ref, so the caller's variable ends up pointing at the new instance.
	/// Passing null just skips the destroy step.
	/// </summary>
	public void MakeCharacter(ref GameObject Character){
		if (Character != null) {
			// Destroy takes effect at the end of the frame, so the old and new models both exist
			// until then.
			Destroy (Character);
		}
		// With nothing saved, every GetInt in this method returns 0, so the girl prefab is chosen
		// and each slot reads as its "none" or default value.
		int a = PlayerPrefs.GetInt ("isBoy");
		if (a == 1)
			Character = Instantiate (BoyModel, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		else
			Character = Instantiate (GirlModel, new Vector3 (0f, 0f, 0f), Quaternion.identity);
		// The prefab needs an Animator with a state named Jump, and GetComponent returns null when
		// there is no Animator, so this line throws in that case.
		Character.GetComponent<Animator> ().Play ("Jump");
		a=PlayerPrefs.GetInt ("Hair");
		// Iterating a Transform visits only its direct children, so outfit parts must sit one
		// level below the model root to be found by tag.
		foreach (Transform child in Character.transform) {
			if (child.tag == "Hair") {
				// Every Hair child is hidden first, and at most one is shown again by name for
				// variants 1, 2 or 3. A value of 0 or anything above 3 leaves all hair hidden.
				child.gameObject.SetActive (false);
				if (child.gameObject.name == "Hair" && a == 1) child.gameObject.SetActive (true);
				if (child.gameObject.name == "Hair2" && a == 2) child.gameObject.SetActive (true);
				if (child.gameObject.name == "Hair3" && a == 3) child.gameObject.SetActive (true);
				if (child.gameObject.activeInHierarchy) {
					// Texture names are the slot, then the variant number only when it is above 1,
					// then male or female, an underscore and the color value. For example, Hair=2,
					// isBoy=1 and ColorHair=3 give Hair2male_3, while Hair=1 with the same values
					// gives Hairmale_3.
					string st = "Hair";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorHair").ToString();
					// Resources.Load returns null when no texture of that name exists under a
					// Resources folder, which clears the texture instead of failing. Reading
					// .material gives this renderer its own material instance, so other renderers
					// sharing the original material keep their texture.
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
			}
		}
		// Hats follow the same show-one-by-name rule as hair, so 0 means no hat.
		a=PlayerPrefs.GetInt ("Hat");
		foreach (Transform child in Character.transform) {
			if (child.tag == "Hat") {
				child.gameObject.SetActive (false);
				if (child.gameObject.name == "Hat" && a == 1) child.gameObject.SetActive (true);
				if (child.gameObject.name == "Hat2" && a == 2) child.gameObject.SetActive (true);
				if (child.gameObject.name == "Hat3" && a == 3) child.gameObject.SetActive (true);
				if (child.gameObject.activeInHierarchy) {
					string st = "Hat";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorHat").ToString();
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
			}
		}
		// Body and Eye parts are always shown, and their value only picks the texture. Because the
		// variant number is added only above 1, Body=0 and Body=1 both give Bodymale_c or
		// Bodyfemale_c.
		a=PlayerPrefs.GetInt ("Body");
		foreach (Transform child in Character.transform) {
			if (child.tag == "Body") {
				child.gameObject.SetActive (true);
				// After SetActive(true), activeInHierarchy is false only when a parent is
				// inactive. In that case the loop stops and later Body children are left
				// untextured.
				if (child.gameObject.activeInHierarchy) {
					string st = "Body";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorBody").ToString();
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
				else break;
			}
		}
		// Same rule as Body: each Eye child is shown and textured from the Eye variant and
		// ColorEye.
		a=PlayerPrefs.GetInt ("Eye");
		foreach (Transform child in Character.transform) {
			if (child.tag == "Eye") {
				child.gameObject.SetActive (true);
				if (child.gameObject.activeInHierarchy) {
					string st = "Eye";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorEye").ToString();
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
				else break;
			}
		}
		// Racket and every slot after Quan treat 0 as "none".
		a=PlayerPrefs.GetInt ("Racket");
		foreach (Transform child in Character.transform) {
			if (child.tag == "Racket") {
				child.gameObject.SetActive (true);
				// The child is switched on first. A value of 0 then hides it again and leaves the
				// loop at once, while any other value textures each tagged child in turn.
				if (a == 0) {
					child.gameObject.SetActive (false);
					break;
				}
				else if (child.gameObject.activeInHierarchy) {
					string st = "Racket";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
				else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorRacket").ToString();
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
				else break;
			}
		}
		// Shirts have two meshes for three variants. Value 1 shows the child named Shirt, while 2
		// and 3 both show Shirt2 and differ only in texture. For example, Shirt=3 on the girl
		// model with ColorShirt=5 shows Shirt2 textured Shirt3female_5.
		a=PlayerPrefs.GetInt ("Shirt");
		foreach (Transform child in Character.transform) {
			if (child.tag == "Shirt") {
				child.gameObject.SetActive (false);
				if (a == 1) {
					if (child.gameObject.name == "Shirt")
						child.gameObject.SetActive (true);
				}
				else if (a == 2 || a == 3) {
					if (child.gameObject.name == "Shirt2")
						child.gameObject.SetActive (true);
				}
				// The texture is applied by repeating the name test rather than by checking
				// activeInHierarchy, so 0 or any value above 3 leaves every shirt hidden and
				// untextured.
				if ((a == 1 && child.gameObject.name == "Shirt") || ((a == 2 || a == 3) && child.gameObject.name == "Shirt2")) {
					string st = "Shirt";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorShirt").ToString();
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
			}
		}
		// Trousers depend on gender. The boy model shows every Quan child for any non-zero value
		// and varies only the texture; for example, Quan=2 textures all of them Quan2male_c. The
		// girl model shows one child by name for values 1 to 3.
		a=PlayerPrefs.GetInt ("Quan");
		foreach (Transform child in Character.transform) {
			if (child.tag == "Quan") {
				child.gameObject.SetActive (false);
				// isBoy is read again here rather than cached, so it must not change between the
				// prefab choice and this pass.
				if (PlayerPrefs.GetInt ("isBoy") == 1) { 
					if (a != 0)child.gameObject.SetActive (true);
				}
				else if (a == 1) {
					if (child.gameObject.name == "Quan")
						child.gameObject.SetActive (true);
				}
				else if (a == 2) {
					if (child.gameObject.name == "Quan2")
						child.gameObject.SetActive (true);
				}
				else if (a == 3) {
					if (child.gameObject.name == "Quan3")
						child.gameObject.SetActive (true);
				}

				if (child.gameObject.activeInHierarchy) {
					string st = "Quan";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorQuan").ToString();
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
			}
		}
		// TatLeft, TatRight, ShoeLeft, ShoeRight and both hand items use the Racket rule, except
		// that they do not stop on an inactive parent.
		a=PlayerPrefs.GetInt ("TatLeft");
		foreach (Transform child in Character.transform) {
			if (child.tag == "TatLeft") {
				child.gameObject.SetActive (true);
				if (a == 0) {
					child.gameObject.SetActive (false);
					break;
				}
				else if (child.gameObject.activeInHierarchy) {
					string st = "TatLeft";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorTatLeft").ToString();
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
			}
		}
		a=PlayerPrefs.GetInt ("TatRight");
		foreach (Transform child in Character.transform) {
			if (child.tag == "TatRight") {
				child.gameObject.SetActive (true);
				if (a == 0) {
					child.gameObject.SetActive (false);
					break;
				}
				else if (child.gameObject.activeInHierarchy) {
					string st = "TatRight";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorTatRight").ToString();
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
			}
		}
		a=PlayerPrefs.GetInt ("ShoeLeft");
		foreach (Transform child in Character.transform) {
			if (child.tag == "ShoeLeft") {
				child.gameObject.SetActive (true);
				if (a == 0) {
					child.gameObject.SetActive (false);
					break;
				}
				else if (child.gameObject.activeInHierarchy) {
					string st = "ShoeLeft";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorShoeLeft").ToString();
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
			}
		}
		// Each pass touches only children carrying its own tag, so the order of slot passes does
		// not change the final look.
		a=PlayerPrefs.GetInt ("LeftHandThing");
		foreach (Transform child in Character.transform) {
			if (child.tag == "LeftHandThing") {
				child.gameObject.SetActive (true);
				if (a == 0) {
					child.gameObject.SetActive (false);
					break;
				}
				else if (child.gameObject.activeInHierarchy) {
					string st = "LeftHandThing";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorLeftHandThing").ToString();
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
			}
		}
		a=PlayerPrefs.GetInt ("RightHandThing");
		foreach (Transform child in Character.transform) {
			if (child.tag == "RightHandThing") {
				child.gameObject.SetActive (true);
				if (a == 0) {
					child.gameObject.SetActive (false);
					break;
				}
				else if (child.gameObject.activeInHierarchy) {
					string st = "RightHandThing";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorRightHandThing").ToString();
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
			}
		}
		a=PlayerPrefs.GetInt ("ShoeRight");
		foreach (Transform child in Character.transform) {
			if (child.tag == "ShoeRight") {
				child.gameObject.SetActive (true);
				if (a == 0) {
					child.gameObject.SetActive (false);
					break;
				}
				else if (child.gameObject.activeInHierarchy) {
					string st = "ShoeRight";
					if(a>1) st+=a.ToString();
					if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
					st += "_" + PlayerPrefs.GetInt ("ColorShoeRight").ToString();
					child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
				}
			}
		}

	}
	/// <summary>
	/// Re-dresses an existing character in place and never reassigns it, so Character must not be
	/// null. Because the model is not recreated, a change of isBoy only changes the male or female
	/// part of texture names on the current model. Body has no pass here, so Body textures stay as
	/// last set, and no Jump animation is played.
	/// </summary>
	public void AdjustedCharacter(ref GameObject Character){
			int a=PlayerPrefs.GetInt ("Hair");
			foreach (Transform child in Character.transform) {
				if (child.tag == "Hair") {
					child.gameObject.SetActive (false);
				if (child.gameObject.name == "Hair" && a == 1) child.gameObject.SetActive (true);
				if (child.gameObject.name == "Hair2" && a == 2) child.gameObject.SetActive (true);
				if (child.gameObject.name == "Hair3" && a == 3) child.gameObject.SetActive (true);
					if (child.gameObject.activeInHierarchy) {
						string st = "Hair";
					if(a>1) st+=a.ToString();
						if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
						st += "_" + PlayerPrefs.GetInt ("ColorHair").ToString();
						child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
					}
				}
			}
			a=PlayerPrefs.GetInt ("Hat");
			foreach (Transform child in Character.transform) {
				if (child.tag == "Hat") {
					child.gameObject.SetActive (false);
				if (child.gameObject.name == "Hat" && a == 1) child.gameObject.SetActive (true);
				if (child.gameObject.name == "Hat2" && a == 2) child.gameObject.SetActive (true);
				if (child.gameObject.name == "Hat3" && a == 3) child.gameObject.SetActive (true);
					if (child.gameObject.activeInHierarchy) {
						string st = "Hat";
					if(a>1) st+=a.ToString();
						if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
						st += "_" + PlayerPrefs.GetInt ("ColorHat").ToString();
						child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
					}
				}
			}
			// Eyes use the same always-shown rule as in MakeCharacter.
			a=PlayerPrefs.GetInt ("Eye");
			foreach (Transform child in Character.transform) {
				if (child.tag == "Eye") {
					child.gameObject.SetActive (true);
					if (child.gameObject.activeInHierarchy) {
						string st = "Eye";
					if(a>1) st+=a.ToString();
						if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
						st += "_" + PlayerPrefs.GetInt ("ColorEye").ToString();
						child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
					}
					else break;
				}
			}
			// In this method the hand items come before Racket. Each pass applies the same
			// 0-means-hidden rule as in MakeCharacter.
			a=PlayerPrefs.GetInt ("RightHandThing");
			foreach (Transform child in Character.transform) {
				if (child.tag == "RightHandThing") {
					child.gameObject.SetActive (true);
					if (a == 0) {
						child.gameObject.SetActive (false);
						break;
					}
					else if (child.gameObject.activeInHierarchy) {
						string st = "RightHandThing";
					if(a>1) st+=a.ToString();
						if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
						st += "_" + PlayerPrefs.GetInt ("ColorRightHandThing").ToString();
						child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
					}
				}
			}
			a=PlayerPrefs.GetInt ("LeftHandThing");
			foreach (Transform child in Character.transform) {
				if (child.tag == "LeftHandThing") {
					child.gameObject.SetActive (true);
					if (a == 0) {
						child.gameObject.SetActive (false);
						break;
					}
					else if (child.gameObject.activeInHierarchy) {
						string st = "LeftHandThing";
					if(a>1) st+=a.ToString();
						if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
						st += "_" + PlayerPrefs.GetInt ("ColorLeftHandThing").ToString();
						child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
					}
				}
			}
			// Racket is the only 0-means-none slot that also leaves the loop when its child stays
			// inactive because a parent is inactive.
			a=PlayerPrefs.GetInt ("Racket");
			foreach (Transform child in Character.transform) {
				if (child.tag == "Racket") {
					child.gameObject.SetActive (true);
					if (a == 0) {
						child.gameObject.SetActive (false);
						break;
					}
					else if (child.gameObject.activeInHierarchy) {
						string st = "Racket";
					if(a>1) st+=a.ToString();
						if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
						st += "_" + PlayerPrefs.GetInt ("ColorRacket").ToString();
						child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
					}
					else break;
				}
			}
			// Shirts use the same two-mesh, three-texture mapping as in MakeCharacter.
			a=PlayerPrefs.GetInt ("Shirt");
			foreach (Transform child in Character.transform) {
				if (child.tag == "Shirt") {
					child.gameObject.SetActive (false);
					if (a == 1) {
						if (child.gameObject.name == "Shirt")
							child.gameObject.SetActive (true);
					}
					else if (a == 2 || a == 3) {
						if (child.gameObject.name == "Shirt2")
							child.gameObject.SetActive (true);
					}
					if ((a == 1 && child.gameObject.name == "Shirt") || ((a == 2 || a == 3) && child.gameObject.name == "Shirt2")) {
						string st = "Shirt";
					if(a>1) st+=a.ToString();
						if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
						st += "_" + PlayerPrefs.GetInt ("ColorShirt").ToString();
						child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
					}
				}
			}
			// The same gender split applies: boy trousers show every Quan child for any non-zero
			// value, and girl trousers pick one child by name.
			a=PlayerPrefs.GetInt ("Quan");
			foreach (Transform child in Character.transform) {
				if (child.tag == "Quan") {
					child.gameObject.SetActive (false);
					if (PlayerPrefs.GetInt ("isBoy") == 1) { 
						if (a != 0)child.gameObject.SetActive (true);
					}
					else if (a == 1) {
						if (child.gameObject.name == "Quan")
							child.gameObject.SetActive (true);
					}
					else if (a == 2) {
						if (child.gameObject.name == "Quan2")
							child.gameObject.SetActive (true);
					}
					else if (a == 3) {
						if (child.gameObject.name == "Quan3")
							child.gameObject.SetActive (true);
					}
					if (child.gameObject.activeInHierarchy) {
						string st = "Quan";
					if(a>1) st+=a.ToString();
						if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
						st += "_" + PlayerPrefs.GetInt ("ColorQuan").ToString();
						child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
					}
				}
			}
			// The tattoo and shoe passes below match their MakeCharacter counterparts line for
			// line.
			a=PlayerPrefs.GetInt ("TatLeft");
			foreach (Transform child in Character.transform) {
				if (child.tag == "TatLeft") {
					child.gameObject.SetActive (true);
					if (a == 0) {
						child.gameObject.SetActive (false);
						break;
					}
					else if (child.gameObject.activeInHierarchy) {
						string st = "TatLeft";
					if(a>1) st+=a.ToString();
						if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
						st += "_" + PlayerPrefs.GetInt ("ColorTatLeft").ToString();
						child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
					}
				}
			}
			a=PlayerPrefs.GetInt ("TatRight");
			foreach (Transform child in Character.transform) {
				if (child.tag == "TatRight") {
					child.gameObject.SetActive (true);
					if (a == 0) {
						child.gameObject.SetActive (false);
						break;
					}
					else if (child.gameObject.activeInHierarchy) {
						string st = "TatRight";
					if(a>1) st+=a.ToString();
						if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
						st += "_" + PlayerPrefs.GetInt ("ColorTatRight").ToString();
						child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
					}
				}
			}
			a=PlayerPrefs.GetInt ("ShoeLeft");
			foreach (Transform child in Character.transform) {
				if (child.tag == "ShoeLeft") {
					child.gameObject.SetActive (true);
					if (a == 0) {
						child.gameObject.SetActive (false);
						break;
					}
					else if (child.gameObject.activeInHierarchy) {
						string st = "ShoeLeft";
					if(a>1) st+=a.ToString();
						if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
						st += "_" + PlayerPrefs.GetInt ("ColorShoeLeft").ToString();
						child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
					}
				}
			}
			a=PlayerPrefs.GetInt ("ShoeRight");
			foreach (Transform child in Character.transform) {
				if (child.tag == "ShoeRight") {
					child.gameObject.SetActive (true);
					if (a == 0) {
						child.gameObject.SetActive (false);
						break;
					}
					else if (child.gameObject.activeInHierarchy) {
						string st = "ShoeRight";
					if(a>1) st+=a.ToString();
						if (PlayerPrefs.GetInt ("isBoy") == 1) st += "male";
					else st += "female";
						st += "_" + PlayerPrefs.GetInt ("ColorShoeRight").ToString();
						child.gameObject.GetComponent<Renderer>().material.mainTexture=Resources.Load(st,typeof(Texture)) as Texture;
					}
				}
			}
	}
	/// <summary>
	/// Recomputes one player's stats from the saved color choices. k equal to 1 fills the Player1
	/// fields and any other value fills Player2. Both branches read the same PlayerPrefs keys, so
	/// the two players get equal totals unless the prefs change between calls.
	/// </summary>
	public void Up(int k){
		// GameObject.Find searches active objects by name, so an active object named GameManager
		// that carries this component must exist. Otherwise Find returns null and GetComponent
		// throws.
		GameManager gm = (GameManager)GameObject.Find ("GameManager").GetComponent (typeof(GameManager)) as GameManager;
		// Totals are zeroed first, so repeated calls recompute the stats instead of adding to
		// earlier results.
		if (k ==1) { 
			gm.Player1_Speed = 0;
			gm.Player1_Goal = 0;
			gm.Player1_Strong = 0;
		}
		else{
			gm.Player2_Speed = 0;
			gm.Player2_Goal = 0;
			gm.Player2_Strong = 0;
		}
		if (k == 1) {
			// Walks the color keys: the even indices 2 to 28 of nameItems, skipping 6 (ColorEye)
			// and 10 (ColorBody). That leaves twelve keys, from ColorHair, ColorHat and ColorGlass
			// through ColorShoeRight.
			for (int i = 2; i <= 28; i++) {
				if (i % 2 == 0) {
					if (i != 10&&i!=6) {
						// Color values cycle through the three stats. A value with remainder 1 mod
						// 3 adds speed, remainder 2 adds goal and remainder 0 adds strong, and the
						// tier (value-1)/3 sets the amount to 5, 10, 15 or 25. For example,
						// ColorHat=5 adds 10 goal and ColorShirt=12 adds 25 strong. A value of 0
						// or anything above 12 adds nothing.
						switch (PlayerPrefs.GetInt (nameItems[i])) {
						case 1:
							gm.Player1_Speed+=5;
							break;
						case 4:
							gm.Player1_Speed+=10;
							break;
						case 7:
							gm.Player1_Speed+=15;
							break;
						case 10:
							gm.Player1_Speed+=25;
							break;
						case 2:
							gm.Player1_Goal+=5;
							break;
						case 5:
							gm.Player1_Goal+=10;
							break;
						case 8:
							gm.Player1_Goal+=15;
							break;
						case 11:
							gm.Player1_Goal+=25;
							break;
						case 3:
							gm.Player1_Strong+=5;
							break;
						case 6:
							gm.Player1_Strong+=10;
							break;
						case 9:
							gm.Player1_Strong+=15;
							break;
						case 12:
							gm.Player1_Strong+=25;
							break;
						}
					}
				}
			}
		} else {
			// Same scoring as the Player1 branch, with the even-index and exclusion tests folded
			// into one condition.
			for (int i = 2; i <= 28; i++) {
				if (i % 2 == 0 && i != 10 && i != 6) {
					switch (PlayerPrefs.GetInt (nameItems[i])) {
						case 1:
							gm.Player2_Speed+=5;
							break;
						case 4:
							gm.Player2_Speed+=10;
							break;
						case 7:
							gm.Player2_Speed+=15;
							break;
						case 10:
							gm.Player2_Speed+=25;
							break;
						case 2:
							gm.Player2_Goal+=5;
							break;
						case 5:
							gm.Player2_Goal+=10;
							break;
						case 8:
							gm.Player2_Goal+=15;
							break;
						case 11:
							gm.Player2_Goal+=25;
							break;
						case 3:
							gm.Player2_Strong+=5;
							break;
						case 6:
							gm.Player2_Strong+=10;
							break;
						case 9:
							gm.Player2_Strong+=15;
							break;
						case 12:
							gm.Player2_Strong+=25;
							break;
					}
				}
			}		
		}
	}
}
