/*
 * Contract for a resource loader: set up paths, queue files to preload by name and type, advance
 * the queue through UpdatePreloading, and load or check single files by name.
 */
using UnityEngine;
using System;

public interface fcResource
{
    bool Init();
    bool InitResPath();
    bool StartResourceLoad();
    UnityEngine.Object Load(string fileName, Type type);
    void PreloadListClear(bool bClear);
    void AddPreloadObject(string fileName, Type eType);
    void AddPreloadObject(string[] fileName, Type[] eType);
    bool UpdatePreloading();
    int PreloadListCount();
    bool IsExist(string strFileName);
}
