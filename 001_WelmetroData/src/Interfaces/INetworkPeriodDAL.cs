/*
 * Contract for a list of ints, implemented by NetworkPeriodDAL through a parameterless procedure.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface INetworkPeriodDAL
    {
        List<int> GetNetworkPeriodForUser();
    }
}
