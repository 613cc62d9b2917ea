/*
 * Pools pre-made instances of a prefab so they can be reused instead of being created and
 * destroyed. managerClass creates all instances up front. Get hands out the first AVAILABLE one
 * and marks it USING. Abandon deactivates it and marks it AVAILABLE again. Each entry's status
 * starts as UNKNOWN until Init sets it.
 */
using UnityEngine;

public class ReuseInstance : MonoBehaviour {
	public class reuseObject : ca.enhancedObject{
		statusEnum m_status;

		public statusEnum GetStatus(){
			return m_status;
		}
		public void SetStatus(statusEnum st){
			m_status = st;
		}

		public override string GetExtendName(){
			return "reuseObject";
		}
	}

	public class managerClass{
		reuseObject[] m_list;
		GameObject m_prefab;

		public managerClass(GameObject prfobj, int num){
			Init(prfobj, num, null);
		}

		public managerClass(GameObject prfobj, int num, GameObject parent){
			Init(prfobj, num, parent);
		}

		/// <summary>
		/// Each clone is created, optionally parented, then deactivated and marked AVAILABLE;
		/// calling this again replaces the list.
		/// </summary>
		public void Init(GameObject iprefab, int num, GameObject parent){
			m_prefab = iprefab;
			m_list = new reuseObject[num];
			for(int i = 0; i < num; i++){
				m_list[i] = new reuseObject();
				GameObject obj = (GameObject) GameObject.Instantiate(iprefab);
				if(parent != null)
					obj.transform.parent = parent.transform;
				
				m_list[i].SetObject( obj );
				m_list[i].Deactivate();
				m_list[i].SetStatus(statusEnum.AVAILABLE);
			}
		}

		public GameObject GetPrefab(){
			return m_prefab;
		}

		/// <summary>
		/// Gets the instance from the originally created instance
		/// </summary>
		/// <returns>The instance</returns>
		/// <remarks>
		/// you have to evaluate if this is NULL or not unless you will meet ref issues
		/// </remarks>
		public reuseObject Get(bool bActive){
			// Linear scan from the front, so lower slots are reused first; with bActive false the
			// caller must activate the object itself.
			foreach(reuseObject ins in m_list){
				if(ins.GetStatus() == statusEnum.AVAILABLE){
					ins.SetStatus(statusEnum.USING);

					if(bActive){
						ins.Activate();
					}
					return ins;
				}
			}
			// Every slot is USING, so the pool does not grow.
			return null;
		}

		public bool Abandon(ca.enhancedObject obj){
			// The type is checked by name string before the cast, so objects of other types are
			// rejected with false.
			if(obj.GetExtendName() != "reuseObject")
				return false;
			
			reuseObject ro = (reuseObject)obj;
			// Returning an already AVAILABLE object is logged and refused, so it cannot be counted
			// twice.
			if(ro.GetStatus() != statusEnum.USING){
				Debug.LogError("ReuseInstance.Mananger.Abandon: The status of the prameter object in the list is not expected.");
				return false;
			}

			ro.Deactivate();
			ro.SetStatus(statusEnum.AVAILABLE);

			return true;
		}

		/// <summary>
		/// Returns the internal array itself, so callers see live status changes.
		/// </summary>
		public reuseObject[] GetReuseObjects(){
			return m_list;
		}
	}

	public enum statusEnum{
		UNKNOWN,
		USING,
		AVAILABLE
	}

	
}
