/*
 * Carries a private message's origin, text and destination as read-only event data, stored
 * unchanged with no null checks.
 */
using System;
namespace SoldaNex.IrcParser
{
 public class EventPrivMsgArgs : EventArgs
 {
  public readonly string Origin;
  public readonly string Message;
  public readonly string Destination;
  public EventPrivMsgArgs(string _origin, string _msg, string _dest)
  {
  this.Origin = _origin;
   this.Message = _msg;
   this.Destination = _dest;
   }
 }
}
