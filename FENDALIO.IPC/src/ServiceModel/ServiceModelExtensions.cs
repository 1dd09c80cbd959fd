/*
 * Find-or-add helpers that let a service host change WCF operation and service behaviors in place.
 * Each one looks up a behavior of type T, creates and attaches one with the factory only when none
 * exists, and then hands it to the manipulation callback.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace FENDALIO.IPC.ServiceModel
{
    public static class ServiceModelExtensions
    {
        public static void ApplyOperationBehavior<T>(
            this ServiceDescription description,
            Func<OperationDescription, T> behaviorFactory,
            Action<T> behaviorManipulation)
            where T : class, IOperationBehavior
        {
            // Covers every endpoint. If two endpoints share a contract description, the second
            // pass finds the behavior the first pass added, so the factory runs once per operation
            // but the manipulation runs again.
            foreach (var ep in description.Endpoints)
            {
                ApplyOperationBehavior(ep, behaviorFactory, behaviorManipulation);
            }
        }

        public static void ApplyOperationBehavior<T>(
            this ServiceEndpoint endpoint,
            Func<OperationDescription, T> behaviorFactory,
            Action<T> behaviorManipulation)
            where T : class, IOperationBehavior
        {
            foreach (var opDesc in endpoint.Contract.Operations)
            {
                var opBehavior = opDesc.Behaviors.Find<T>();

                if (opBehavior == null)
                {
                    // The factory receives the operation, so it can build a behavior for that
                    // operation.
                    opBehavior = behaviorFactory.Invoke(opDesc);
                    opDesc.Behaviors.Add(opBehavior);
                }

                behaviorManipulation(opBehavior);
            }
        }

        public static void ApplyServiceBehavior<T>(
            this ServiceDescription description,
            Func<T> behaviorFactory,
            Action<T> behaviorManipulation)
            where T : class, IServiceBehavior
        {
            var svcBehavior = description.Behaviors.Find<T>();

            if (svcBehavior == null)
            {
                svcBehavior = behaviorFactory.Invoke();
                description.Behaviors.Add(svcBehavior);
            }

            behaviorManipulation(svcBehavior);
        }
    }
}
