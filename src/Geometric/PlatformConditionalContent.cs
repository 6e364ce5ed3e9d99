/*
 * On Awake, switches a set of GameObjects on or off depending on whether the running platform
 * appears in a configured list.
 */
using UnityEngine;

namespace Geometric
{
    public class PlatformConditionalContent : MonoBehaviour
    {
        [SerializeField] private RuntimePlatform[] _platforms;

        [SerializeField] private bool _activateOnListed;

        [SerializeField] private bool _defaultState;

        [SerializeField] private GameObject[] _targets;

        /// <summary>
        /// The first matching entry decides the state and returns, so duplicates change nothing;
        /// with no match, including an empty list, the default state is applied.
        /// </summary>
        private void Awake()
        {
            RuntimePlatform currentPlatform = Application.platform;

            for (var i = 0; i < _platforms.Length; i++)
            {
                if (_platforms[i] != currentPlatform)
                {
                    continue;
                }

                SetState(_activateOnListed);

                return;
            }

            SetState(_defaultState);
        }

        private void SetState(bool active)
        {
            foreach (GameObject target in _targets)
            {
                target.SetActive(active);
            }
        }
    }
}
