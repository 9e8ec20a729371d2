-- Stand-in schema, in plain SQLite DDL, of the Oracle host's tables and columns that the library's portable raw SQL reads or writes; applied after EnsureCreated() has made the mapped tables.
create table dual (dummy text);
insert into dual values ('X');
