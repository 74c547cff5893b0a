/*
 * Keeps one GameManager alive across scenes and gives access to the model components on its
 * GameObject. Awake registers each BaseModel found there under its concrete type. Add attaches and
 * registers a new model only if that type is absent, and Reset asks every registered model to
 * reset. Instance finds the manager, or creates it, on first use.
 */
using Zenrorel.Events;
using Zenrorel.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zenrorel.Managers
{
    public class GameManager : MonoBehaviour
    {
        public const int DEFAULT_MUSIC_FADE_TIME = 2;

        public GoogleAnalyticsV3 googleAnalytics;

        private static GameManager instance;

        private IDictionary<Type, BaseModel> modelsDictionary;

        public static GameManager Instance
        {
            get
            {
                if( instance == null )
                {
                    // Creating a GameObject here runs the new component's Awake inside
                    // AddComponent, which claims the instance and registers the models.
                    instance = FindObjectOfType( typeof( GameManager ) ) as GameManager;

                    if( instance == null )
                    {
                        instance = new GameObject( "DataManager" ).AddComponent<GameManager>();
                    }
                }

                return instance;
            }
        }

        void Awake()
        {
            // A second load of the launch scene brings a copy: the kept manager stays, the copy goes.
            if( instance != null && instance != this )
            {
                Destroy( gameObject );
                return;
            }

            instance = this;
            DontDestroyOnLoad( gameObject );
            modelsDictionary = new Dictionary<Type, BaseModel>();

            var models = gameObject.GetComponents<BaseModel>();
            var count = models.Length;
            for( int i = 0; i < count; ++i )
            {
                Register( models[i] );
            }
        }

        public T Get<T>() where T : BaseModel
        {
            // Reads the component straight from the GameObject rather than from the dictionary, so
            // a model that was never attached comes back as null.
            return gameObject.GetComponent<T>();
        }

        public void Add<T>() where T : BaseModel
        {
            if( !Instance.modelsDictionary.ContainsKey( typeof( T ) ) )
            {
                var model = gameObject.AddComponent<T>();
                Instance.Register( model );
            }
        }

        private void Register( BaseModel model )
        {
            // Keyed by runtime type, so a subclass is stored under its own type; Dictionary.Add
            // throws if that type is already registered.
            Instance.modelsDictionary.Add( model.GetType(), model );
        }

        public void Reset()
        {
            // The editor sends Reset before Awake has made the dictionary: nothing to reset then.
            if( modelsDictionary == null )
            {
                return;
            }

            foreach( var pair in Instance.modelsDictionary )
            {
                pair.Value.ResetModel();
            }
        }

        void Update()
        {
            // On Android the back key arrives as Escape, so it also quits the application.
            if( Input.GetKeyDown( KeyCode.Escape ) )
            {
                Application.Quit();
            }
        }
    }
}
