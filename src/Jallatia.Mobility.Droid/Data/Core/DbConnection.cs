/*
 * Opens one shared SQLite connection for the app on first use and keeps it in a static field.
 * filePath picks the database location from the detected device type. CreateConnection opens or
 * creates the file and runs CreateTable for all thirteen row models. CreateTable in sqlite-net
 * creates a missing table or adds columns for new properties, so existing data stays.
 */
using System;
using System.IO;
using Jallatia.Mobility.Data.Models;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Helpers;
using SQLite;

namespace Jallatia.Mobility.Data.Core
{
    public static class DbConnectionFactory
    {
        /// <summary>
        /// Connection instance
        /// </summary>
        private static SQLiteConnection connection;

        /// <summary>
        /// Getter for SQLite connection
        /// </summary>
        public static SQLiteConnection Instance
        {
            get
            {
                // The first access opens the database and builds the tables; later accesses return
                // the same cached connection.
                return connection ?? (connection = CreateConnection());
            }
        }

        /// <summary>
        /// path of database file
        /// </summary>
        private static string filePath
        {
            get
            {
                string sqliteFilename = "JallatiaMobility.db3";
                // Stays empty if the device is neither Android nor iOS.
                string path = "";

                if (DeviceType.Detect() == Devices.Android)
                {
                    string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal); // Documents folder
                    path = Path.Combine(documentsPath, sqliteFilename);
                }


                if (DeviceType.Detect() == Devices.iOS)
                {
                    // we need to put in /Library/ on iOS5.1 to meet Apple's iCloud terms
                    // (they don't want non-user-generated data in Documents)
                    string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal); // Documents folder
                    // Goes up from the Documents folder into its sibling Library folder.
                    string libraryPath = Path.Combine(documentsPath, "..", "Library"); // Library folder
                    path = Path.Combine(libraryPath, sqliteFilename);
                }
                return path;
            }
        }

        /// <summary>
        /// create database connection if not already available
        /// </summary>
        /// <returns></returns>
        private static SQLiteConnection CreateConnection()
        {
            // Create makes the file if absent, and FullMutex makes SQLite serialize calls on this
            // one connection across threads.
            connection = new SQLiteConnection(filePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex);

            // tables
            connection.CreateTable<DeliverableDataModel>();
            connection.CreateTable<ServiceRequestDataModel>();
            connection.CreateTable<PhotoQueueDataModel>();
            connection.CreateTable<TimeBreakdownDataModel>();
            connection.CreateTable<CallReasonDataModel>();
            connection.CreateTable<RelatedSrDataModel>();
            connection.CreateTable<PushNotificationDataModel>();
            connection.CreateTable<MilestoneDataModel>();
            connection.CreateTable<MilestoneTypeDataModel>();
            connection.CreateTable<MilestoneTypeCustomFieldDataModel>();
            connection.CreateTable<MilestoneCustomDataDataModel>();
            connection.CreateTable<MilestoneCustomDataLocalDataModel>();
            connection.CreateTable<MilestoneInstallGuideDataModel>();

            // The static field is already set above, so Instance and this return refer to the same
            // object.
            return connection;
        }
    }
}
