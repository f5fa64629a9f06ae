/*
 * Registers itself as the shared _StartGameAnimScript in Awake; nothing more.
 */
using UnityEngine;

public class StartGameAnimScript : Manager {

    void Awake()
    {
        _StartGameAnimScript = this;
    }
}
