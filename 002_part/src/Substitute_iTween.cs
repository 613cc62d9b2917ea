/*
 * Moves a transform along a polyline at a constant speed, so that it reaches the last point after
 * the requested time. moveToClass holds the moving state: StartPath must be called first, and then
 * its Update must be called once per frame by the owner, because Substitute_iTween has no Unity
 * callbacks of its own. translateObjectByLengthClass precomputes the segment lengths of a path and
 * turns a distance travelled into a point on that path.
 */
using UnityEngine;

// Substitute for iTween

public class Npc_iTweenCmn : MonoBehaviour {

}

public class Substitute_iTween : MonoBehaviour {
    /// <summary>
    /// The maximum number of points a path may have; Init rejects longer paths, and the
    /// segment-length array has this size.
    /// </summary>
    const int DEFAULT_MAX_PATH_POINTS = 20;
    
    //////////////////////////////////////////////////////////////////////

    public class moveToClass {
        translateObjectByLengthClass m_translateObjectByLength = null;
        public moveToClass() {
            m_translateObjectByLength = new translateObjectByLengthClass();
        }
        Transform m_targetTransform;
        Vector3[] m_path;
        /// <summary>
        /// The path array is kept, not copied, so the caller must not change it while the move is
        /// in progress.
        /// </summary>
        public void StartPath(GameObject target, Vector3[] path, float time) {
            m_targetTransform = target.transform;
            m_path = path;
            m_bMoving = false;
            m_len = 0;

            if (m_path.Length <= 1) {
                S.Log("m_path does not have enouth points.");
                return;
            }
            // Movement starts only if Init accepts the path, meaning it has no more than
            // DEFAULT_MAX_PATH_POINTS points.
            m_bMoving = m_translateObjectByLength.Init(m_path);
            // Speed is total length divided by time; for example, the points (0,0,0), (3,0,0) and
            // (3,4,0) give a length of 7, so a time of 2 gives a speed of 3.5 units per second.
            m_speed = m_translateObjectByLength.m_total_len / time;
        }

        bool m_bMoving;
        float m_speed;
        float m_len;
        public void Update() {
            if (m_bMoving == false) {
                return;
            }

            m_len += m_speed * Time.deltaTime;
            m_targetTransform.position = m_translateObjectByLength.Calc(m_len);
            // Calc returns the last point exactly once the distance reaches the total length, so
            // this test ends the move.
            if (m_targetTransform.position == m_path[m_path.Length - 1]) {
                m_bMoving = false;
            }
        }

        public void Disable() {
            m_bMoving = false;
        }
    }

    private class translateObjectByLengthClass {
        Vector3[] m_path;
        float[] m_pathlen;
        public float m_total_len;

        public translateObjectByLengthClass() {
            m_pathlen = null;
            m_pathlen = new float[DEFAULT_MAX_PATH_POINTS];
        }

        /// <summary>
        /// Fills m_pathlen[i] with the distance from point i to point i+1; n points give n-1
        /// segments.
        /// </summary>
        public bool Init(Vector3[] path) {
            m_path = path;
            if (m_path.Length > DEFAULT_MAX_PATH_POINTS) {
                Debug.LogError("Exceeded path length");
                return false;
            }
            m_total_len = 0;
            int i;
            for (i = 0; i < (m_path.Length - 1); ++i) {
                m_pathlen[i] = (m_path[i + 1] - m_path[i]).magnitude;
                m_total_len += m_pathlen[i];
            }
            // Unused slots are set to NaN; Calc never reaches them, because its running sum passes
            // the length inside the real segments.
            for (; i < DEFAULT_MAX_PATH_POINTS; ++i) {
                m_pathlen[i] = float.NaN;
            }
            return true;
        }

        /// <summary>
        /// Walks the running sum of segment lengths to find the segment that contains the given
        /// distance; distances outside the range 0 to the total length are clamped to the first or
        /// last point.
        /// </summary>
        public Vector3 Calc(float length) {
            if (length <= 0) {
                return m_path[0];
            }
            if ( length >= m_total_len ) {
                return m_path[m_path.Length - 1];
            }

            float tmp_total_len = 0;
            int i;
            for (i = 0; i < m_pathlen.Length; ++i) {
                tmp_total_len += m_pathlen[i];
                if (tmp_total_len > length) {
                    break;
                }
            }
            // Worked example for the path above with a length of 5: the sum is 3 at i=0 and 7 at
            // i=1, so overLen is 2 and the result is (3,4,0) minus 2 times (0,1,0), which is
            // (3,2,0).
            int pre = i;
            int next = i + 1;
            float overLen = tmp_total_len - length;
            Vector3 normVec = m_path[next] - m_path[pre];
            normVec.Normalize();
            return m_path[next] - (normVec * overLen);
        }
    }
}
