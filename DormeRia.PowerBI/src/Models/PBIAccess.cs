/*
 * Pairs an access token with its token type, marked serializable.
 */
using System;

namespace DormeRia.PowerBI.Models
{
    [Serializable]
    public class PBIAccess
    {
        public string AccessToken { get; set; }
        public TokenType TokenType { get; set; }
    }
}
