using System;
using System.Collections.Generic;

// Calls each function added, once a frame.
public class GlobalUpdateMng {
	private List<Action> m_Funcs = new List<Action>();

	public void AddDelegateFunc( Action Func ){
		m_Funcs.Add( Func );
	}

	public void Update(){
		foreach( Action Func in m_Funcs ) Func();
	}
}
