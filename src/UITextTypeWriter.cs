/*
 * Shows a level's intro text one character at a time, then on OK hides that level's intro camera
 * and shows the gameplay UI. The text is chosen from the stored levelno, copied into story,
 * cleared, and retyped by the PlayText coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 
 
public class UITextTypeWriter : MonoBehaviour
{
	
	public Text txt;
	private string story;

        public GameObject[] _cam;
        public GameObject UI;
        int levelIndex;
	

	void Start ()
	{
             assigCurrentLevelText();
	}

	//Text Animation
        void assigCurrentLevelText()
        {
                // A levelno outside 1 to 10 keeps whatever text the Text component already holds,
                // and that text gets typed instead.
                switch(PlayerPrefs.GetInt("levelno"))
                {
                    case 1: 
                        txt.text = " Welcome to beach rescue training, A Lady is drowing she cannot swim, Go fast and help her.";
			break;
                    case 2: 
                        txt.text = "Shark Attack on the boeat, Go Fast and rescue the people.";
                        break;
                    case 3:
                        txt.text = "Fire on the beach, you must save the victim to beacome a rescue hero";
                        break;
                    case 4: 
                        txt.text = "Fire on the boat, people are drowing, you must save them.";
                        break;
                    case 5:
                        txt.text = "Fire is everywhere you must become ther rescue hero.";
                        break;
                    case 6: 
                        txt.text = "A man is burn you take them hospital.";
                        break;
                    case 7: 
                        txt.text = "Help the people on beach.";
                        break;
                    case 8: 
                        txt.text = "Save the people on beach";
                        break;
                    case 9: 
                        txt.text = "Help the people on beach.";
                        break;
                    case 10: 
                        txt.text = "Save the people on beach.";
                        break;

                }

		story = txt.text;
		txt.text = string.Empty;
		StartCoroutine ("PlayText");

        }


        IEnumerator PlayText()
	{
		foreach (char c in story) {
			txt.text += c;

           
            // Each character appears, then 0.1 s passes before the typing sound plays. A
            // 40-character line therefore takes about 4 seconds.
            yield return new WaitForSeconds(0.1f);
            if (SoundManager.instance != null)
            {
                SoundManager.instance.playTypeWriter();
            }
        }
	}

        public void OkButton()
        {

            // Level 1 uses _cam[0], so _cam needs an entry for every level number that can be
            // stored.
            levelIndex = PlayerPrefs.GetInt("levelno")-1;
            if (_cam[levelIndex].gameObject)
            {
                _cam[levelIndex].gameObject.SetActive(false);
            }
            if (UI)
            {
                UI.SetActive(true);
            }
            // Deactivating the object also stops PlayText if typing has not finished.
            this.gameObject.SetActive(false);
        }
   
}
