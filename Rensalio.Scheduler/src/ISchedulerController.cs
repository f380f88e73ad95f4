using System;
using Rensalio.Scheduler.HelperTypes;

namespace Rensalio.Scheduler
{
    /// <summary>
    /// Контроллер расписания
    /// </summary>
    public interface ISchedulerController
    {
        /// <summary>
        /// Добавление проекта
        /// </summary>
        /// <param name="data">Данные проекта</param>
        /// <param name="response">Ответ</param>
        /// <returns>Успешно или не удалось</returns>
        bool AddProject(SchedProjectData data, out string response);

        /// <summary>
        /// Обновление проекта
        /// </summary>
        /// <param name="projectId">Ид проекта</param>
        void UpdateProject(Guid projectId);
        /// <summary>
        /// Удаление проекта
        /// </summary>
        /// <param name="projectId">Ид проекта</param>
        void RemoveProject(Guid projectId);

        /// <summary>
        /// Проекты
        /// </summary>
        SchedulerProject[] Projects { get; }

        /// <summary>
        /// Получить все задачи
        /// </summary>
        /// <param name="projectId">Ид проекта</param>
        /// <returns>Задачи</returns>
        SchedulerTask[] GetTasks(Guid projectId);

        /// <summary>
        /// Запуск задачи
        /// </summary>
        /// <param name="taskId">Ид задачи</param>
        void RunTask(Guid taskId);

        /// <summary>
        /// Остановка задачи
        /// </summary>
        /// <param name="taskId">Ид задачи</param>
        void StopTask(Guid taskId);

    }
}
