using System;
using System.Security.Permissions;

// Les informations générales relatives à un assemblage dépendent de
// l'ensemble d'attributs suivant. Changez les valeurs de ces attributs pour modifier les informations
// associées à un assemblage.
[assembly: CLSCompliant(true)]

namespace RaltaLia.Acq.DORVEFEN_20.Properties
{
    internal class AssemblyInfo
    {
    }
}
