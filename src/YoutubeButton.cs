/*
 * Opens a YouTube channel page when the button calls it.
 */
using UnityEngine;

public class YoutubeButton : MonoBehaviour {

    public void Click_YoutubeButton()
    {
        Application.OpenURL("https://www.youtube.com/channel/UC0000000000000000000000?sub_confirmation=1");
    }
}
