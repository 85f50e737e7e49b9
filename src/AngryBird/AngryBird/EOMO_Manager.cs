/*
 * Runs a matchmaking search screen on top of the NetworkManager attached to the same object.
 * starttosearch begins a search only when InternetChecker reports a connection: it hides the find
 * button and resets the host, join and list flags. cancelsearch and the per-frame check in Update
 * both end the search the same way. They stop host and client and show the button again. Update
 * does nothing once enter is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using System.Collections;
using System.Net;
using System;

public class EOMO_Manager: MonoBehaviour
{
    public string _Username = "Username";

    int _Menu_Loc = 1;

    string _GameName = "Default";

    private float randomtimewait;
    private float starttime;
    public Text text;
    public Text textwarninternet;
    public bool hosted=false;
    public bool joinned=false;
    public bool listed=false;
    public bool enter=false;
    public bool searching = false;

    public Datas datas;
    // Start is called before the first frame update
    void Start()
    {
        // The int overload of Random.Range excludes the upper bound, so this yields 0, 1 or 2.
        randomtimewait=UnityEngine.Random.Range(0,3);
        enter=false;
        listed=false;
        starttime=Time.time;
        hosted=false;
        joinned=false;
        
    }
    public Button start;
    public Button findingbutton;
    public GameObject panel1;
    public GameObject panel2;
    public void starttosearch(){
        if(InternetChecker.instance.internet==true){
            AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.positivetap);
            this.findingbutton.gameObject.SetActive(false);    
            searching=true;
            enter=false;
            listed=false;
            starttime=Time.time;
            hosted=false;
            joinned=false;
        }else{
            AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.negativetap);
        }
        
    }
    // Update is called once per frame
    void Update()
    {
        if(enter==true){
            return;
        }
        // The warning appears only after the connection has been gone for 2 seconds. For example,
        // with timedis 10.0 it stays hidden at 11.5 and shows at 12.0.
        if(InternetChecker.instance.internet==false&&Time.time-InternetChecker.instance.timedis>=2){
            textwarninternet.gameObject.SetActive(true);
        }else{
            textwarninternet.gameObject.SetActive(false);
        }
        // A hidden find button means a search is running, so losing the connection aborts it.
        // Showing the button again keeps this branch from firing on every later frame.
        if(!this.findingbutton.gameObject.activeInHierarchy&&InternetChecker.instance.internet==false&&Time.time-InternetChecker.instance.timedis>=2){
            AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.negativetap);
            findingbutton.gameObject.SetActive(true);
            searching=false;
            GetComponent<NetworkManager>().matchMaker=null;
            GetComponent<NetworkManager>().StopHost();
            GetComponent<NetworkManager>().StopClient();
        }
        
    }
    public void cancelsearch(){
        searching=false;
        AudioManager.instance.SFX.PlayOneShot(AudioManager.instance.negativetap);
        findingbutton.gameObject.SetActive(true);
        GetComponent<NetworkManager>().matchMaker=null;
        GetComponent<NetworkManager>().StopHost();
        GetComponent<NetworkManager>().StopClient();
    }
    private void OnPlayerConnected(NetworkPlayer player)
    {
        Debug.Log("Yeah");
    }
    private void OnApplicationQuit() {
        Debug.Log("FASDFASDF");
        // Only one side is stopped on quit, chosen by the hosted flag.
        if(hosted)
                GetComponent<NetworkManager>().StopHost();
        else
            GetComponent<NetworkManager>().StopClient();
    }

    
}
