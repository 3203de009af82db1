-- The follow-up tasks that filing from the document tray creates when "Aufgabe anlegen" is ticked
-- (004 TaskManager): the filed document, its client, law file, context, title and responsible employee.
create table if not exists doctray_task (
  id bigserial primary key,
  document_uid text not null,
  client_uid text,
  lawfile_uid text,
  document_context text,
  document_title text,
  employee_uid text,
  created timestamp not null default now());
