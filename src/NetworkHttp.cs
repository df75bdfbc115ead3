/*
 * Posts a string as the form field "data" to a fixed URL when enabled, and a coroutine waits for
 * the reply and logs its text or its error.
 */
using UnityEngine;
using System.Collections;

public class NetworkHttp : MonoBehaviour {

    public bool enabled;

    public void SendData(string data)
    {

        if (!enabled) { return; }

        string url = "http://altano.example/appredirect/";
        WWWForm form = new WWWForm();
        form.AddField("data", data);

        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www));
    }

    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.text);
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }

}
