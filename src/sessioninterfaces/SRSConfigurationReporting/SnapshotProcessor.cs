/*
 * Streams a snapshot file into the database in batches. A subclass supplies how the file is opened
 * and closed, the parser turns each line into property values, and the workflow object writes each
 * batch. The parser's session date is set from the file name before any line is parsed. Memory
 * stays bounded because the list is flushed, cleared and followed by a collection once it reaches
 * the batch size.
 */
using System;
using System.Diagnostics;
using System.IO;
using EllaVanLib;
using System.Collections.Generic;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public abstract class SnapshotProcessor
    {
        /// <summary>
        /// Flush threshold: a batch is written as soon as the collected values reach or pass it.
        /// </summary>
        private int batchObjs;
        private string domainName;
        private ConfRepGeneralWorkflow writerObject;
        private SnapshotParser parserObject;
       
        protected StreamReader stream;

        protected abstract StreamReader GetStream(String fileName);

        protected abstract void CloseStream();
        
        /// <summary>
        /// The domain is copied from the parser once, at construction.
        /// </summary>
        public SnapshotProcessor(int mxRecords, ConfRepGeneralWorkflow writerToDB,
            SnapshotParser snapParser )
        {
            batchObjs=mxRecords;
            writerObject = writerToDB;
            parserObject = snapParser;
            domainName = parserObject.Domain;
   
        }

        public void SnapshotToDatabase(string fileName)
        {
            this.SnapshotToDatabase(fileName, domainName, writerObject);
        }

        /// <summary>
        /// With mxRecords 1000 and 300 values per line, the fourth line brings the list to 1200 and
        /// all 1200 are written, so a batch can exceed the threshold by up to one line's values.
        /// </summary>
        public void SnapshotToDatabase(string fileName, string domain,
            ConfRepGeneralWorkflow writerToDB)
        {
            List <IConfRepPropertyValue> PropertyValueList = new List <IConfRepPropertyValue>();
            try
            {
                stream = GetStream(fileName);

                // Peek below zero means nothing can be read, so the file is logged and no data is
                // written.
                if (stream.Peek() < 0)
                {
                    Trace.TraceError("Error reading file {0}", fileName);
                    CloseStream();
                }
                else
                {
                    // The session date comes from the file name and must be set before the first
                    // line is parsed.
                    parserObject.SessionDate = AD_Utils.ParseDateTime(fileName, string.Empty);


                    string s = stream.ReadLine();
                    while (s != null)
                    {
                        PropertyValueList.AddRange(parserObject.GetParsedObjectList(s));
                        if (PropertyValueList.Count >= batchObjs)
                        {
                            writerToDB.SaveSnapshotToDatabase(PropertyValueList);
                            PropertyValueList.Clear();
                            AD_Utils.Perform_GC();
                        }
                        s = stream.ReadLine();
                    }
                    // Writes whatever remains after the last line.
                    if (PropertyValueList.Count >= 0)
                    {
                        writerToDB.SaveSnapshotToDatabase(PropertyValueList);
                        PropertyValueList.Clear();
                        AD_Utils.Perform_GC();
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // The stream is closed in every outcome, including when the writer throws.
                CloseStream();
            }
        }


    }
}
