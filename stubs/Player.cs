// Stand-in for the Unity player: creates ClientMain and sends it the engine's messages, one
// frame for each line of standard input, the line being the label of the button clicked.
// The first argument, when given, is the system language (a SystemLanguage name).
using System;
using UnityEngine;

public static class Player {
	public static void Main( string[] args ){
		if( args.Length > 0 ) Application.systemLanguage = Enum.Parse<SystemLanguage>( args[0], true );

		ClientMain Client = new ClientMain();
		Client.SendMessage( "Awake" );
		Client.SendMessage( "Start" );
		string strLine;
		while( ( strLine = Console.ReadLine() ) != null ) Frame( Client, strLine );
		Client.SendMessage( "OnApplicationQuit" );
		Client.SendMessage( "OnDestroy" );
	}

	public static void Frame( ClientMain Client, string strClicked ){
		GUI.clicked = strClicked;
		Time.time += Time.deltaTime;
		Client.SendMessage( "Update" );
		Client.SendMessage( "OnGUI" );
	}
}
