/*
 * Declares the fields every stored row shares: an int id, a GUIDs string, create and change
 * timestamps with user and machine names, and an integer Inactive flag.
 */
using System;

namespace DataControl.Contracts
{
    public interface IBusinessEntity
    {
        int id { get; set; }
        string GUIDs { get; set; }
        DateTime CreateDateTime { get; set; }
        string CreateUser { get; set; }
        string CreateMachine { get; set; }
        DateTime ChangeDateTime { get; set; }
        string ChangeUser { get; set; }
        string ChangeMachine { get; set; }
        int Inactive { get; set; }
    }
}
