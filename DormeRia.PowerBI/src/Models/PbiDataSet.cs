/*
 * Serializable dataset record holding its Id, name, default retention policy and list of tables.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DormeRia.PowerBI.Models
{
    [Serializable]
    public class PbiDataSet
    {
        public string Id { get; set; }
        public string Name { get; set; }

        public string DefaultRetentionPolicy { get; set; }

        public List<PbiTable> Tables { get; set; }
    }
}
