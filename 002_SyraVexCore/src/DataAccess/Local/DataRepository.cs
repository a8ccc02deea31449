/*
 * Wraps all local Realm database access in static generic helpers. Each call reads
 * DatabaseConfiguration.CurrentConfiguration, which also resets Realm's process-wide default to
 * schema version 4. It then opens an instance with that configuration and makes any change inside
 * a Realm.Write transaction. Saves upsert by primary key and reads return a lazy query.
 * UpdateQuantity picks the entity table from the request's register type. A failure inside any of
 * the try blocks is rethrown as DataRepositoryException, so the local repositories built on these
 * helpers see one exception type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.DataAccess.Local.Entities;
using Microsoft.WindowsAzure.MobileServices;
using Realms;

namespace SyraVex.Core.DataAccess.Local
{
    public static class DatabaseConfiguration 
    {
        /// <summary>
        /// Schema version handed to Realm on every open. Realm checks it against the version
        /// recorded in the database file.
        /// </summary>
        private const int currentVersion = 4;
        public static RealmConfigurationBase CurrentConfiguration
        {
            // Each read allocates a new configuration and overwrites
            // RealmConfiguration.DefaultConfiguration. After the first access, code that calls
            // Realm.GetInstance() without arguments gets the same schema version.
            get 
            {
                RealmConfiguration.DefaultConfiguration = new RealmConfiguration
                {
                    SchemaVersion = currentVersion
                };

                return RealmConfiguration.DefaultConfiguration;
            }
        }      
    }     

    public class DatabaseProvider
    {
        /// <summary>
        /// Upserts one object. Add with update set to true replaces an existing row that has the
        /// same primary key instead of failing. The method returns the same entity instance it was
        /// given, now managed by the realm.
        /// </summary>
        public static TDataModel Save<TDataModel>(TDataModel entity) where TDataModel : RealmObject
        {
            Realm realm;
            try
            {
                realm = Realm.GetInstance(DatabaseConfiguration.CurrentConfiguration);
                realm.Write(() => {
                    realm.Add(entity, true);
                });

                return entity;
            }
            catch (Exception ex)
            {
                // The resource format receives the entity type name, for example AuditsEntity, and
                // the original exception is kept as the inner exception.
                throw new DataRepositoryException(string.Format(Resources.GeneralStrings.ErrorProcessingTheTransactionHandlerError, typeof(TDataModel).Name), ex);
            }
        }
        /// <summary>
        /// Writes every entity in one transaction, so if any Add throws, none of the list is
        /// committed. An empty sequence commits an empty transaction.
        /// </summary>
        public static void SaveList<TDataModel>(IEnumerable<TDataModel> entities) where TDataModel : RealmObject
        {
            Realm realm;
            try
            {
                realm = Realm.GetInstance(DatabaseConfiguration.CurrentConfiguration);

                realm.Write(() =>
                {
                    foreach (var entity in entities)
                    {
                        realm.Add(entity, true);
                    }
                });
            }
            catch (Exception ex)
            {
                throw new DataRepositoryException(string.Format(Resources.GeneralStrings.ErrorProcessingTheTransactionHandlerError, typeof(TDataModel).Name), ex);
            }
        }
        /// <summary>
        /// Returns every row of the type, or only the rows matching predicate when one is given.
        /// The query is lazy, so rows are read when the caller enumerates it, after this method has
        /// returned.
        /// </summary>
        public static IEnumerable<TDataModel> GetItems<TDataModel>(Expression<Func<TDataModel, bool>> predicate = null)
                                                                        where TDataModel : RealmObject
        {
            try
            {
                var result = Realm.GetInstance(DatabaseConfiguration.CurrentConfiguration).All<TDataModel>();

                return predicate != null ? result.Where(predicate) : result;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this one builds the message by joining the outer and
                // inner messages directly, with no resource string and no inner exception.
                throw new DataRepositoryException($"{ex.Message}{ex.InnerException?.Message}");
            }
        }
        /// <summary>
        /// Clears the whole table for the type inside one transaction. Whenever the method returns
        /// at all it returns true, because failures throw.
        /// </summary>
        public static bool DeleteAll<TDataModel>() where TDataModel : RealmObject
        {
            try
            {
                var realm = Realm.GetInstance(DatabaseConfiguration.CurrentConfiguration);

                realm.Write(() =>
                {
                    realm.RemoveAll<TDataModel>();
                });

                return true;
            }
            catch (Exception ex)
            {
                throw new DataRepositoryException(string.Format(Resources.GeneralStrings.ErrorProcessingTheTransactionHandlerError, typeof(TDataModel).Name), ex);
            }
        }

        /// <summary>
        /// Sets one stored quantity, with the table chosen by RegisterType. Inventory and Out look
        /// up the row by Upc in their own tables, and any other value edits AuditsEntity by
        /// BuyerItemCode.
        /// </summary>
        public static void UpdateQuantity(UpdateQuantityLocalModel updateQuantityLocalModel)
        {
            try
            {
                Realm realm;
                realm = Realm.GetInstance(DatabaseConfiguration.CurrentConfiguration);

                switch (updateQuantityLocalModel.RegisterType)
                {
                    case RegisterType.Inventory:
                        realm.Write(() =>
                        {
                            // First throws when no row has this Upc. The catch below turns that
                            // into DataRepositoryException, and the transaction writes nothing.
                            realm.All<InventoryEntity>()
                            .First(x => x.Upc == updateQuantityLocalModel.Upc).StoreQuantity = updateQuantityLocalModel.Quantity;
                        });
                        break;
                    case RegisterType.Out:
                        realm.Write(() =>
                        {
                            realm.All<OutsEntity>()
                            .First(x => x.Upc == updateQuantityLocalModel.Upc).StoreQuantity = updateQuantityLocalModel.Quantity;
                        });
                        break;
                    default:
                        // For audits, AuditsPlaceQuantityAvailable decides the field on the same
                        // row: Store writes StoreQuantity, and any other value writes
                        // TorvovioQuantity.
                        if(updateQuantityLocalModel.AuditsPlaceQuantityAvailable == AuditsPlaceQuantityAvailable.Store){
                            realm.Write(() =>
                            {
                                realm.All<AuditsEntity>()
                                .First(x => x.BuyerItemCode == updateQuantityLocalModel.BuyerItemCode).StoreQuantity = updateQuantityLocalModel.Quantity;
                            });
                        }
                        else{
                            realm.Write(() =>
                            {
                                realm.All<AuditsEntity>()
                                .First(x => x.BuyerItemCode == updateQuantityLocalModel.BuyerItemCode).TorvovioQuantity = updateQuantityLocalModel.Quantity;
                            });
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                // The message uses the request model's name rather than an entity name, because
                // the table differs from case to case.
                throw new DataRepositoryException(string.Format(Resources.GeneralStrings.ErrorProcessingTheTransactionHandlerError, nameof(UpdateQuantityLocalModel)), ex);
            }
        }
    }      
}
