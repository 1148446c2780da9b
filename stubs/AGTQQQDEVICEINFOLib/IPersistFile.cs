// Stand-in for the device information type library's (COM) import of the OLE file persistence interface: the instrument objects load and save their settings files through it.
using System;

namespace AGTQQQDEVICEINFOLib
{
    public interface IPersistFile
    {
        void GetClassID(out Guid pClassID);

        void IsDirty();

        void Load(string pszFileName, uint dwMode);

        void Save(string pszFileName, int fRemember);

        void SaveCompleted(string pszFileName);

        void GetCurFile(out string ppszFileName);
    }
}
