/*
 * Reads the service's reply for the get_users, add_mapping and get_mappings calls. Each Analyze…
 * method first runs the inherited Analyze. When the base reports success, it looks up the result
 * object for its own method name. A missing result becomes a failure value: false, 0 or null.
 */
using System.Collections.Generic;
using ElteDex.Model;
using Newtonsoft.Json.Linq;

namespace ElteDex.WebService
{
	class SyncResponseAnalyzer : CourseletEditor.WebService.BaseResponseAnalyzer
	{
        public SyncResponseAnalyzer(string response) : base(response)
        {
        }

        public bool AnalyzeGetUsers()
        {
            Analyze();

            if (base.Success)
            {
                JObject result = ObjectForMethod("get_users");

                if (result != null)
                {
                    return true;
                }
            }
            return false;
        }

        public int AnalyzeAddMapping()
        {
            Analyze();

            if (base.Success)
            {
                JObject result = ObjectForMethod("add_mapping");

                if (result != null)
                {
                    // Returns the new mapping's id from result.mapping.id, so a return of 0 means
                    // the call did not succeed.
                    return (int)result["mapping"]["id"];
                }
            }
            return 0;
        }

        public List<UserMapping> AnalyzeGetMappings()
        {
            Analyze();

            if (base.Success)
            {
                JObject result = ObjectForMethod("get_mappings");

                if (result != null)
                {
                    List<UserMapping> mappings = new List<UserMapping>();
                    JArray mappingArray = (JArray)result["mappings"];
                    for(int i = 0; i < mappingArray.Count; i++)
                    {
                        mappings.Add(new UserMapping((JObject) mappingArray[i]));
                    }
                    
                    return mappings;
                }
                else
                {
                    // Only this method sets Success to false when its result is missing, so
                    // callers that check Success afterwards also see the failure.
                    Success = false;
                }
            }
            return null;
        }

    }
}
