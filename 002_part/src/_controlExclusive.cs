/*
 * Groups GetEffect instances so that starting one hides every other registered one, and each
 * GetEffect registers in its Start when linked.
 */
using UnityEngine;
using System.Collections.Generic;

public class _controlExclusive : MonoBehaviour {
    public List< GetEffect > list ;
	internal	void	Register( GetEffect getEffect ) {
        list.Add( getEffect ) ;
	}
	internal	void	StopOthers( GetEffect getEffect ) {
		list.ForEach( delegate( GetEffect o ) {
			if( o != getEffect ) {
				o.Hide() ;
			}
		});
	}
}
